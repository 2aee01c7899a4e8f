/*
 * Reads and writes a SPACE GASS member line and holds the member's type, end forces and reference
 * temperature. FromFields, reached through Parse, checks the keyword, then builds a Member from
 * its fields and fills the optional trailing values. ToString writes those fields back, and
 * getIFCType maps the type to an IFC curve member type. Every constructor first sets the section
 * transform through setAlignment.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using ZenviNia.Ifc;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.StructLists;

namespace ZenviNia.Structure.SpaceGass {
  public class Member : ZenviNia.Structure.Elements.StructElem, ZenviNia.Structure.Elements.IStructBeam {
    /// <summary>
    /// Normal2 and any unnamed value fall to rigid joined.
    /// </summary>
    internal override IfcStructuralCurveMemberTypeEnum getIFCType(ref string name) {
      STRUCTELEMTYPE mt = ElementType;
      switch (mt)
      {
        case STRUCTELEMTYPE.TensionOnly2: return IfcStructuralCurveMemberTypeEnum.TENSION_MEMBER;
        case STRUCTELEMTYPE.CompressionOnly2: return IfcStructuralCurveMemberTypeEnum.COMPRESSION_MEMBER;
        case STRUCTELEMTYPE.Cable2: return IfcStructuralCurveMemberTypeEnum.CABLE;
      }
      return IfcStructuralCurveMemberTypeEnum.RIGID_JOINED_MEMBER;
    }
    internal static string DefaultTextOne = StringTable.GetString(57679);
    internal static string DefaultTextTwo = StringTable.GetString(57695);
    /// <summary>
    /// BeamIncomplete, Standard and Beam are aliases with value 0, equal to Normal.
    /// </summary>
    public enum MemberType {
      Normal, TensionOnly, CompressionOnly, Cable, BeamIncomplete = Normal, Standard = Normal, Beam = Normal
    }
    /// <summary>
    /// setAtts fills this type by a numeric cast, so member order fixes the codes 0 to 3.
    /// </summary>
    internal enum STRUCTELEMTYPE {
      Normal2, TensionOnly2, CompressionOnly2, Cable2
    }
    /// <summary>
    /// Each named type writes as one letter. Any other value writes as its enum text.
    /// </summary>
    private static string typeCode(STRUCTELEMTYPE type) {
      switch (type) {
        case STRUCTELEMTYPE.Normal2: return "N";
        case STRUCTELEMTYPE.TensionOnly2: return "T";
        case STRUCTELEMTYPE.CompressionOnly2: return "C";
        case STRUCTELEMTYPE.Cable2: return "A";
      }
      return type.ToString();
    }
    /// <summary>
    /// Trimmed one-letter codes map back directly. Other text goes to Enum.Parse untrimmed, which
    /// takes member names or numbers and throws on anything else.
    /// </summary>
    private static STRUCTELEMTYPE parseTypeCode(string code) {
      switch (code.Trim()) {
        case "N": return STRUCTELEMTYPE.Normal2;
        case "T": return STRUCTELEMTYPE.TensionOnly2;
        case "C": return STRUCTELEMTYPE.CompressionOnly2;
        case "A": return STRUCTELEMTYPE.Cable2;
      }
      return (STRUCTELEMTYPE)Enum.Parse(typeof(STRUCTELEMTYPE), code);
    }
    /// <summary>
    /// Stays Normal2 when FromFields cannot read the type code.
    /// </summary>
    internal STRUCTELEMTYPE ElementType;
    /// <summary>
    /// These five end values are read from optional fields 12 to 16 and always written by ToString.
    /// </summary>
    private double mForce1 = 0;
    private double mForce2 = 0;
    private double mMoment1 = 0;
    private double mMoment2 = 0;
    private double mRefTemp = 0;
    public Member() {
      setAlignment();
    }
    internal Member(int index) : base(index, 0, -1, -2) {
      setAlignment();
    }
    internal Member(IStructElement iNew) : base(iNew) {
      setAlignment();
    }
    internal Member(IStructBeam iNew) : base(iNew) {
      setAlignment();
    }
    internal Member(Member iNew) : base(iNew) {
      setAlignment();
      ElementType = iNew.ElementType;
      mForce1 = iNew.mForce1;
      mForce2 = iNew.mForce2;
      mMoment1 = iNew.mMoment1;
      mMoment2 = iNew.mMoment2;
      mRefTemp = iNew.mRefTemp;
    }
    internal Member(int index, int property, int n1, int n2) : base(index, property, new int[] { n1, n2 }) {
      setAlignment();
    }
    /// <summary>
    /// Stores a quarter-turn about world X at the origin as the section transform.
    /// </summary>
    private void setAlignment() {
      mSectTransform = Rhino.Geometry.Transform.Rotation(Math.PI / 2, Rhino.Geometry.Vector3d.XAxis, Rhino.Geometry.Point3d.Origin);
    }
    internal static Member Create(int i) {
      return (new Member(i));
    }
    internal static Member Parse(string strDef, StructureAnalysisModel m)
    {
      List<string> li = TextFields.splitIntoStrings(strDef);
      return FromFields(li, m);
    }
    internal static Member FromFields(List<string> li, StructureAnalysisModel m)
    {
      // Returns null for an empty list or when field 0 differs from string-table entry 4536,
      // ignoring case. Past this check, fields 1 to 11 are read without bounds tests.
      if (li.Count < 1)
        return null;
      if (string.Compare(li[0], StringTable.GetString(4536), true) != 0)
        return null;
      // Fields 1, 3 and 6 to 9 are parsed with the current culture, unlike the rotation and the
      // trailing values, which use valleBex.ni.
      int index = int.Parse(li[1]);
      double d = double.Parse(li[2], valleBex.ni);
      int orientationNode = int.Parse(li[3]);
      Rhino.Geometry.Vector3d v = Rhino.Geometry.Vector3d.Unset;
      // Six string-table texts, compared ignoring case, give the positive and negative world axes.
      // Any other text leaves the normal Unset, which ToString writes as its invalid-normal text.
      string s = li[4].Trim();
      if (string.Compare(StringTable.GetString(4481), s, true) == 0)
        v = new Rhino.Geometry.Vector3d(1, 0, 0);
      else if (string.Compare(StringTable.GetString(4498), s, true) == 0)
        v = new Rhino.Geometry.Vector3d(0, 1, 0);
      else if (string.Compare(StringTable.GetString(7842), s, true) == 0)
        v = new Rhino.Geometry.Vector3d(0, 0, 1);
      else if (string.Compare(StringTable.GetString(7857), s, true) == 0)
        v = new Rhino.Geometry.Vector3d(-1, 0, 0);
      else if (string.Compare(StringTable.GetString(7862), s, true) == 0)
        v = new Rhino.Geometry.Vector3d(0, -1, 0);
      else if (string.Compare(StringTable.GetString(7809), s, true) == 0)
        v = new Rhino.Geometry.Vector3d(0, 0, -1);
      int[] nodes = new int[] { int.Parse(li[6]), int.Parse(li[7]) };
      Member mem = new Member(index, 0, nodes[0], nodes[1]);
      mem.mRotation = d;
      mem.mOrientationNode = orientationNode;
      mem.mNormal = v;
      // When Enum.Parse throws, ElementType keeps Normal2 and the rest of the line is still read.
      try
      {
        STRUCTELEMTYPE memberType = parseTypeCode(li[5]);
        mem.ElementType = memberType;
      }
      catch { }
      mem.mProperty = int.Parse(li[8]);
      mem.mMaterial = int.Parse(li[9]);
      // Fields 10 and 11 give the start and end releases as characters for x, y, z, xx, yy and zz.
      // An 'R' releases that direction. For example, "FFFFRR" releases yy and zz.
      StructElementRelease releaseI = new StructElementRelease(), releaseJ = new StructElementRelease();
      string releases = li[10];
      if (releases[0] == 'R')
        releaseI.x = true;
      if (releases[1] == 'R')
        releaseI.y = true;
      if (releases[2] == 'R')
        releaseI.z = true;
      if (releases[3] == 'R')
        releaseI.xx = true;
      if (releases[4] == 'R')
        releaseI.yy = true;
      if (releases[5] == 'R')
        releaseI.zz = true;
      releases = li[11];
      if (releases[0] == 'R')
        releaseJ.x = true;
      if (releases[1] == 'R')
        releaseJ.y = true;
      if (releases[2] == 'R')
        releaseJ.z = true;
      if (releases[3] == 'R')
        releaseJ.xx = true;
      if (releases[4] == 'R')
        releaseJ.yy = true;
      if (releases[5] == 'R')
        releaseJ.zz = true;
      mem.mReleases = new StructElementRelease[] { releaseI, releaseJ };
      // The trailing values are nested: each is read only when all before it exist. A 14-field
      // line therefore sets both forces and leaves the moments and temperature at 0.
      double len = li.Count;
      if (len > 12)
      {
        mem.mForce1 = double.Parse(li[12], valleBex.ni);
        if (len > 13)
        {
          mem.mForce2 = double.Parse(li[13], valleBex.ni);
          if (len > 14)
          {
            mem.mMoment1 = double.Parse(li[14], valleBex.ni);
            if (len > 15)
            {
              mem.mMoment2 = double.Parse(li[15], valleBex.ni);
              if (len > 16)
                mem.mRefTemp = double.Parse(li[16], valleBex.ni);
            }
          }
        }
      }
      return mem;
    }
    /// <summary>
    /// Writes index, one orientation item, type letter, both nodes, section, material, the two
    /// release codes and the five end values, separated by entry 7889.
    /// </summary>
    public override string ToString() {
      StringBuilder sb = new StringBuilder(mIndex.ToString() + StringTable.GetString(7889));
      double RotA = mRotation;
      // Orientation is written in one form only. A rotation above 0.001 in size wins, then a
      // nonzero orientation node, then a normal matching a world axis within 1e-12, else
      // RotationAngle as text.
      if (Math.Abs(RotA) > .001) {
        sb.Append(RotA.ToString(valleBex.niDOT) + StringTable.GetString(7691));
      } else if (mOrientationNode != 0) {
        sb.Append(StringTable.GetString(7987) + mOrientationNode.ToString() + StringTable.GetString(7984));
      } else {
        double tol = 1e-12;
        Rhino.Geometry.Vector3d norm = mNormal;
        if (!norm.IsValid)
          sb.Append(StringTable.GetString(6884));
        else if ((norm - Rhino.Geometry.Vector3d.ZAxis).IsTiny(tol))
          sb.Append(StringTable.GetString(6907));
        else if ((norm - Rhino.Geometry.Vector3d.XAxis).IsTiny(tol))
          sb.Append(StringTable.GetString(6872));
        else if ((norm - Rhino.Geometry.Vector3d.YAxis).IsTiny(tol))
          sb.Append(StringTable.GetString(6705));
        else if ((norm + Rhino.Geometry.Vector3d.XAxis).IsTiny(tol))
          sb.Append(StringTable.GetString(6712));
        else if ((norm + Rhino.Geometry.Vector3d.YAxis).IsTiny(tol))
          sb.Append(StringTable.GetString(58364));
        else if ((norm + Rhino.Geometry.Vector3d.ZAxis).IsTiny(tol))
          sb.Append(StringTable.GetString(58313));
        else
          sb.Append(RotationAngle.ToString(valleBex.niDOT) + StringTable.GetString(7691));
      }
      int matI = mMaterial;
      // When the section has a nonzero material index, that material's mIndex replaces the
      // member's own.
      StructPropSec p = ModelContext.mCollections.sections[mProperty];
      if (p != null && p.mMatIndex != 0)
        matI = ModelContext.mCollections.materials[p.mMatIndex].mIndex;
            sb.Append(typeCode(ElementType) + StringTable.GetString(7889) + mNodes[0].ToString() + StringTable.GetString(7889) + mNodes[1].ToString() + StringTable.GetString(7889) + mProperty.ToString() + StringTable.GetString(7889) + matI.ToString() + StringTable.GetString(7889));
      // With no releases, one text stands for both ends. Otherwise each end is six characters, in
      // the order FromFields reads.
      if (mReleases == null)
        sb.Append(StringTable.GetString(58152));
      else {
        string r = StringTable.GetString(57376), f = StringTable.GetString(57567);
        StructElementRelease releaseI = mReleases[0];
        sb.Append((releaseI.x ? r : f) + (releaseI.y ? r : f) + (releaseI.z ? r : f) + (releaseI.xx ? r : f) + (releaseI.yy ? r : f) + (releaseI.zz ? r : f) + StringTable.GetString(7889));
        releaseI = mReleases[1];
        sb.Append((releaseI.x ? r : f) + (releaseI.y ? r : f) + (releaseI.z ? r : f) + (releaseI.xx ? r : f) + (releaseI.yy ? r : f) + (releaseI.zz ? r : f));
      }
      // All five end values are written, zeros included.
      sb.Append(StringTable.GetString(7889) + mForce1.ToString(valleBex.niDOT) + StringTable.GetString(7889) + mForce2.ToString(valleBex.niDOT) + StringTable.GetString(7889) + mMoment1.ToString(valleBex.niDOT) + StringTable.GetString(7889) + mMoment2.ToString(valleBex.niDOT) + StringTable.GetString(7889) + mRefTemp.ToString(valleBex.niDOT));
      return sb.ToString();
    }
    internal override void setAtts(StructElem.StructCurveElemAtts atts) {
      base.setAtts(atts);
      ElementType = (STRUCTELEMTYPE)atts.mType;
    }
    /// <summary>
    /// Returns "" or one offsets line. A valid nonzero start offset writes both offsets, with an
    /// invalid end offset written as zero, under entry 57660. Otherwise a nonzero end offset is
    /// written alone under entry 57665.
    /// </summary>
    public string getOffsets() {
      string s = "";
      Rhino.Geometry.Vector3d[] offsets = this.mOffsets;
      if (offsets != null) {
        Rhino.Geometry.Vector3d off = offsets[0];
        Rhino.Geometry.Vector3d off2 = offsets[1];
        string sep = StringTable.GetString(57667);
        if (off.IsValid && off.Length > 0) {

          if (!off2.IsValid)
            off2 = Rhino.Geometry.Vector3d.Zero;
          s = s + mIndex.ToString() + StringTable.GetString(57660) + off.X.ToString(valleBex.niDOT) + sep + off.Y.ToString(valleBex.niDOT) + sep + off.Z.ToString(valleBex.niDOT) + sep + off2.X.ToString(valleBex.niDOT) + sep + off2.Y.ToString(valleBex.niDOT) + sep + off2.Z.ToString(valleBex.niDOT);
        } else if (off2.Length > 0)
          s = s + mIndex.ToString() + StringTable.GetString(57665) + off2.X.ToString(valleBex.niDOT) + sep + off2.Y.ToString(valleBex.niDOT) + sep + off2.Z.ToString(valleBex.niDOT);
      }
      return s;
    }
    /// <summary>
    /// Maps the normal from (x, y, z) to (x, −z, y), so +Y becomes +Z; an invalid normal is kept.
    /// Both direction settings become world Z regardless.
    /// </summary>
    internal void SwapYZAxes()
        {
            Rhino.Geometry.Vector3d v = mNormal;
            if (v.IsValid) 
                mNormal = new Rhino.Geometry.Vector3d(v.X, -v.Z, v.Y);
            mVerticalDirection = Rhino.Geometry.Vector3d.ZAxis;
            mDefaultDirectionWhenNonVertical = Rhino.Geometry.Vector3d.ZAxis;
        }
    }
}
