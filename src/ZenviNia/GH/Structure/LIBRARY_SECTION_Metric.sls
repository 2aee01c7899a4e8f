<?xml version="1.0" encoding="utf-8"?>
<!-- Built-in section library: plain sample data, solid steel bars worked out from their dimensions (mm, mm2, mm4; strengths in MPa). -->
<SectionLibrary>
  <Groups>
    <Group>
      <Name>Solid bars</Name>
      <Sections>
        <Section>
          <Name>SR100x50</Name>
          <SectionProperties><A>5000</A><Iw>0</Iw><Iyp>4166666.7</Iyp><Izp>1041666.7</Izp><Cy>25</Cy><Cz>50</Cz><Alpha>0</Alpha></SectionProperties>
          <Shapes><Shape><ShapeType>Rectangle</ShapeType><D>100</D><Bt>50</Bt><Bb>50</Bb><Fabrication>Hot_Rolled</Fabrication>
            <Strengths><Strength><Type>Steel</Type><Fy>250</Fy><Fyw>250</Fyw><Fu>410</Fu></Strength></Strengths></Shape></Shapes>
        </Section>
        <Section>
          <Name>SR200x100</Name>
          <SectionProperties><A>20000</A><Iw>0</Iw><Iyp>66666666.7</Iyp><Izp>16666666.7</Izp><Cy>50</Cy><Cz>100</Cz><Alpha>0</Alpha></SectionProperties>
          <Shapes><Shape><ShapeType>Rectangle</ShapeType><D>200</D><Bt>100</Bt><Bb>100</Bb><Fabrication>Hot_Rolled</Fabrication>
            <Strengths><Strength><Type>Steel</Type><Fy>250</Fy><Fyw>250</Fyw><Fu>410</Fu></Strength></Strengths></Shape></Shapes>
        </Section>
        <Section>
          <Name>RB50</Name>
          <SectionProperties><A>1963.5</A><Iw>0</Iw><Iyp>306796.2</Iyp><Izp>306796.2</Izp><Cy>25</Cy><Cz>25</Cz><Alpha>0</Alpha></SectionProperties>
          <Shapes><Shape><ShapeType>Circle</ShapeType><D>50</D><Fabrication>Hot_Rolled</Fabrication>
            <Strengths><Strength><Type>Steel</Type><Fy>250</Fy><Fyw>250</Fyw><Fu>410</Fu></Strength></Strengths></Shape></Shapes>
        </Section>
      </Sections>
    </Group>
  </Groups>
</SectionLibrary>
