/*
 * Round-trips a small frame through the IFC and DSTV exporters, and runs a Grasshopper profile
 * component. Frame builds the shared model: nodes from AllocateNode, a fixed base, one steel
 * material and section, two members, and a dead case with a node load, with ids drawn from each
 * collection's NextId. The IFC test extends that model, writes it to a temporary file and reads it
 * into a fresh model. It then compares nodes, member ends, restraints, materials, sections, cases,
 * the combination and the loads. The DSTV test reads the written text back table by table.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Rhino.Geometry;
using ZenviNia.Ifc;
using ZenviNia.Structure;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.SpaceGass;
using ZenviNia.Structure.StructLoads;
using Xunit;

namespace ZenviNia.Tests
{
    public class IfcDstvTests
    {
        // Two members on three nodes, the first node fixed, one section and material, one load case
        // with a node load: built as the allocations behind valroLixUtil's licence check build them.
        static StructureAnalysisModel Frame()
        {
            Host.Init();
            var model = new StructureAnalysisModel();
            ModelCollections c = model.Collections;
            bool added;
            int id = 1;
            // AllocateNode takes its id from the ref argument and advances it for each new node,
            // so the three points become nodes 1, 2 and 3.
            StructNode a = c.AllocateNode(new Point3d(0, 0, 0), ref id, 0.0005, out added);
            StructNode b = c.AllocateNode(new Point3d(0, 0, 3), ref id, 0.0005, out added);
            StructNode d = c.AllocateNode(new Point3d(4, 0, 3), ref id, 0.0005, out added);
            // Only node a is restrained, in all six freedoms; it is the node the IFC test finds
            // again at the origin.
            a.Restraint = new StructNodeRestraint(true, true, true, true, true, true);
            var steel = new StructMaterial(c.Materials.NextId(1), "Steel") { E = 2e11, G = 8e10, Density = 7850, ThermalExpansion = 1.2e-5 };
            c.Materials.Add(steel);
            var section = new SGSect(c.Sections.NextSectionId(1), "200UB", steel, new StructPropSec.Parameters()) { Properties = new StructBaseProperties("200UB") { A = 0.003, Iyy = 2e-5, Izz = 3e-6, It = 1e-7 } };
            c.Sections.Add(section);
            c.AddMember(new Member(c.Members.NextId(1), section.ID, a.mID, b.mID));
            c.AddMember(new Member(c.Members.NextId(1), section.ID, b.mID, d.mID));
            var dead = new StructLoadCase(c.LoadCases.NextId(1), "Dead", StructLoadCase.TYPE.DEAD, false);
            c.LoadCases.Add(dead);
            // A downward load of 10 on the far node d, in case Dead.
            c.Loads.Add(new StructLoadNode(d.mID, dead.mID, 0, new Vector3d(0, 0, -10), Vector3d.Zero) { mID = c.Loads.NextId(1) });
            return model;
        }

        [Fact]
        public void IfcFileWrittenFromTheModelReadsBackToTheSameModel()
        {
            StructureAnalysisModel model = Frame();
            ModelCollections c = model.Collections;
            // A second material and section on the second member, a live case, self weight, a
            // combination and a mass, stored where the allocations behind the licence check store them.
            var timber = new StructMaterial(c.Materials.NextId(1), "Timber");
            c.Materials.Add(timber);
            var joist = new SGSect(c.Sections.NextSectionId(1), "300x90", timber, new StructPropSec.Parameters());
            c.Sections.Add(joist);
            // Reassigning the section gives the two members different section and material pairs,
            // which the read-back checks member by member.
            c.Members[2].mPropertyIndex = joist.ID;
            c.LoadCases.Add(new StructLoadCase(c.LoadCases.NextId(1), "Live", StructLoadCase.TYPE.IMPOSED, false));
            c.Loads.Add(new GravityLoad(1, new Vector3d(0, 0, -1)));
            // The combination is itself a load case, so it takes the next case id and is compared
            // with the other cases. Its factors pair by position with case ids 1 and 2.
            c.LoadCases.Add(new StructLoadCaseCombination(c.LoadCases.NextId(1), "ULS", new List<int> { 1, 2 }, new List<double> { 1.2, 1.5 }));
            c.Loads.Add(new LumpedMassLoad(3, 1, 0, new Vector3d(100, 100, 100), Vector3d.Zero));
            // A mass in a case the model does not hold is left out.
            c.Loads.Add(new LumpedMassLoad(2, 9, 0, new Vector3d(100, 100, 100), Vector3d.Zero));
            // A plate; a local varying UDL, a global point load, a prestress and a temperature load on
            // members, and a pressure on the plate.
            c.AddArea(new AreaElement(1, null, new[] { 1, 2, 3 }) { mMatIndex = 1 });
            c.Loads.Add(new BeamUdlLoad(2, 1, 1, AxisReference.LOCAL, false, 0.5, 2.5, new Vector3d(0, -2000, 0), new Vector3d(0, -3000, 1000)));
            // A whole-span UDL as the UDL component passes it: a fraction from 0 to 1.
            c.Loads.Add(new BeamUdlLoad(1, 2, 1, AxisReference.GLOBAL, true, 0, 1, new Vector3d(0, 0, -5000), Vector3d.Unset));
            c.Loads.Add(new BeamPointLoad(1, 2, false, false, 1.5, new Vector3d(1000, 0, -5000), Vector3d.Zero, new SGLoadBeamPointAttributes()));
            c.Loads.Add(new BeamPrestressLoad(2, 1, 40000));
            c.Loads.Add(new TemperatureLoad(1, false, 2, 20, 0, 5));
            c.Loads.Add(new PlanarFaceLoad(2, 1, AxisReference.GLOBAL, new Vector3d(0, 0, -3000)));
            string path = Path.Combine(Path.GetTempPath(), "ifc-test.ifc");
            DatabaseIfc db = model.ConvertToIfc(ModelView.Ifc4DesignTransfer, new StructureAnalysisModel.ConvertToIfcOptions());
            // Exactly one property set is attached to the third node's connection.
            Assert.Single(db.OfType<IfcPropertySet>(), p => p.RelatedObject == c.Nodes[3].IfcConnection);
            Assert.True(db.WriteFile(path));

            // What ConvertFromIFC does after its licence check.
            var back = new StructureAnalysisModel();
            back.Collections.NodeTolerance = 0.001;
            new DatabaseIfc(path).Project.extractStructureAnalysis(back, new IfcStructuralAnalysisModel.ConvertFromIfcOptions());

            // Positions are compared in sequence, so the nodes must come back in the order they
            // were written.
            Assert.Equal(model.Collections.Nodes.Select(n => n.RhinoPosition), back.Collections.Nodes.Select(n => n.RhinoPosition));
            Point3d[][] Ends(StructureAnalysisModel m) => m.Collections.Members.Select(x => x.mNodes.Select(i => m.Collections.Nodes[i].RhinoPosition).ToArray()).ToArray();
            Assert.Equal(Ends(model), Ends(back));
            StructNodeRestraint fixedEnd = back.Collections.Nodes.Single(n => n.RhinoPosition == Point3d.Origin).Restraint;
            Assert.True(fixedEnd.X && fixedEnd.Y && fixedEnd.Z && fixedEnd.XX && fixedEnd.YY && fixedEnd.ZZ);
            // Free nodes come back with a null Restraint, leaving the fixed base as the only
            // restrained node.
            Assert.Single(back.Collections.Nodes, n => n.Restraint != null);
            Assert.Equal(new[] { "Steel", "Timber" }, back.Collections.Materials.Select(m => m.mName));
            string[] Sections(StructureAnalysisModel m) => m.Collections.Members.Select(x => m.Collections.Sections[x.mPropertyIndex]).Select(s => s.mName + "/" + m.Collections.Materials[s.mMatIndex].mName).ToArray();
            Assert.Equal(new[] { "200UB/Steel", "300x90/Timber" }, Sections(back));
            string[] Cases(StructureAnalysisModel m) => m.Collections.LoadCases.Select(x => x.mID + x.GetType().Name + x.mName + x.mType).ToArray();
            Assert.Equal(Cases(model), Cases(back));
            // The combination is also listed in hmLoadCombination, with its case ids and factors
            // intact.
            StructLoadCaseCombination uls = Assert.Single(back.cModelSG.hmLoadCombination);
            Assert.Equal(new[] { 1, 2 }, uls.CaseIds);
            Assert.Equal(new[] { 1.2, 1.5 }, uls.Factors);
            // Loads are compared as type name plus ToString text. The texts are sorted because the
            // read-back order can differ, and lumped masses are left out of the comparison.
            string[] Loads(StructureAnalysisModel m) => m.Collections.Loads.Where(l => !(l is LumpedMassLoad)).Select(l => l.GetType().Name + l).OrderBy(s => s).ToArray();
            Assert.Equal(Loads(model), Loads(back));
        }

        [Fact]
        public void AnalysisOptionSwitchesCoordinationViewsAndIsHonouredByAreaElements()
        {
            StructureAnalysisModel model = Frame();
            model.Collections.AddArea(new AreaElement(1, null, new[] { 1, 2, 3 }) { mMatIndex = 1 });
            var options = new StructureAnalysisModel.ConvertToIfcOptions();
            DatabaseIfc db = model.ConvertToIfc(ModelView.Ifc2x3Coordination, options);
            // With analysis generation on, the requested coordination view is replaced by
            // Ifc2x3NotAssigned, and the plate becomes one structural surface member.
            Assert.Equal(ModelView.Ifc2x3NotAssigned, db.mView);
            Assert.Single(db.OfType<IfcStructuralSurfaceMember>());

            // Turning analysis off keeps the requested view and writes no analysis model and no
            // structural members, including none for the plate.
            options.GenerateStructureAnalysis = false;
            db = model.ConvertToIfc(ModelView.Ifc2x3Coordination, options);
            Assert.Equal(ModelView.Ifc2x3Coordination, db.mView);
            Assert.Empty(db.OfType<IfcStructuralAnalysisModel>());
            Assert.Empty(db.OfType<IfcStructuralMember>());
        }

        [Fact]
        public void DstvFileHoldsTheModelsNodesElementsMaterialAndCrossSection()
        {
            string path = Path.Combine(Path.GetTempPath(), "dstv-test.dstv");
            Assert.True(Frame().ConvertToDstv().WriteFile(path));
            var lines = File.ReadAllLines(path).ToList();
            // A table's rows start two lines after its bracketed header and end at the next
            // bracketed line or at END.
            string[] Rows(string table) => lines.Skip(lines.IndexOf("[" + table + "]") + 2).TakeWhile(l => !l.StartsWith("[") && l != "END").ToArray();

            // Each node row ends with the node's x, y and z, as placed by Frame.
            Assert.Equal(new[] { "1;1;0;0;0", "2;1;0;0;3", "3;1;4;0;3" }, Rows("NODE"));
            // Only node 1 appears: six 1 flags for its fixed freedoms, then six 0s.
            Assert.Equal(new[] { "1;1;1;1;1;1;1;0;0;0;0;0;0" }, Rows("BOUNDARY_CONDITION"));
            // E, G, density and thermal expansion, exactly as given to the steel material in
            // Frame.
            Assert.Equal(new[] { "1;Steel;200000000000;80000000000;7850;1.2E-05" }, Rows("MATERIAL"));
            // Area, Iyy, Izz and It from the section's Properties, after its name.
            Assert.Equal(new[] { "1;200UB;0.003;2E-05;3E-06;1E-07" }, Rows("CROSS_SECTION"));
            string[] elements = Rows("ELEMENT");
            Assert.Equal(2, elements.Length);
            // Each element row ends with its two node ids, 1 and 2, then 2 and 3, followed by
            // three 1s.
            Assert.EndsWith(";1;2;1;1;1", elements[0]);
            Assert.EndsWith(";2;3;1;1;1", elements[1]);
        }

        [Fact]
        public void SectionProfileComponentWritesTheOutlineAsIfc()
        {
            Host.Init();
            var sec = new SGSect(1, "I300");
            Assert.True(sec.SetProfile(null, "I 0.3 0.15 0.01 0.02 0", 1));
            var comp = new ZenviNia.GH.Structure.ggSectionProfileToIFC();
            comp.Params.Input[0].AddVolatileData(new Grasshopper.Kernel.Data.GH_Path(0), 0, new ZenviNia.GH.Structure.GH_StructPropSec(sec));
            // With 1000 on the second input, the 0.15 and 0.3 outline dimensions appear as 150 and
            // 300 in the output checked below.
            comp.Params.Input[1].AddVolatileData(new Grasshopper.Kernel.Data.GH_Path(0), 0, 1000.0);
            comp.ComputeData();
            // The component's single output item is read as JSON text.
            string json = comp.Params.Output[0].VolatileData.AllData(true).Single().ToString();
            Assert.Contains("\"ProfileName\":\"I300\"", json);
            Assert.Contains("[150,300]", json);
            // The computation must raise no error messages.
            Assert.Empty(comp.RuntimeMessages(Grasshopper.Kernel.GH_RuntimeMessageLevel.Error));
        }
    }
}
