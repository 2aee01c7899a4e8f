/*
 * Models a two-dimensional area (shell) element with three or four node IDs, orientation and
 * thickness values, read from and written back to a delimited text record, and exportable as an
 * IFC structural surface member. Parse splits a record into fields, and ParseLines checks the
 * leading tag, converts each field, calls the full constructor, then sets the orientation vector
 * from the axis field. ToString writes the same field order, but when the element references a 2D
 * property it uses that property's material, thicknesses and surface flag instead of the element's
 * own values. ToIfcStructuralMember resolves nodes and material through the shared
 * ModelContext.mStructureModel, so those nodes need their IFC connections built first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Rhino;
using Rhino.Geometry;
using Rhino.DocObjects;
using Rhino.Collections;

using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.GSA;
using Ifc = ZenviNia.Ifc;

/// <summary>
/// Fields such as mNodes, mMatIndex, mOffY and mPropertyID are not declared here and come from
/// StructElem.
/// </summary>
internal class AreaElement : StructElem, IStructFiniteElement
{
    /// <summary>
    /// Thickness values stored on the element itself; ToString writes them, after mOffY, in the
    /// order membrane, bending, shear, and uses them only when mPropertyID is 0.
    /// </summary>
    internal double MembraneThickness, BendingThickness, ShearThickness;
    /// <summary>
    /// ToString writes this flag as the character K when true and M when false; ParseLines sets it
    /// false only when the flag field equals one specific table string.
    /// </summary>
    internal bool IsKType;

    /// <summary>
    /// Precondition: mNodes holds at least three entries.
    /// </summary>
    public int NodeC { get { return mNodes[2]; } }
    /// <summary>
    /// Returns 0 for an element stored with only three nodes, which ToIfcStructuralMember treats as
    /// having no fourth vertex through its NodeD &gt; 0 test.
    /// </summary>
    public int NodeD { get { return mNodes.Length > 3 ? mNodes[3] : 0; } }
    public AreaElement() { }
    internal AreaElement(IStructFiniteElement original) : base(original)
    {
        mElemType = ELEMTYPE.AREA;
    }
    internal AreaElement(int ID) : base(ID, 0, -1, -2) { mElemType = ELEMTYPE.AREA; }

    /// <summary>
    /// Takes the property's ID, or 0 when stProp is null, and copies its material index; a null
    /// property leaves mMatIndex at its base value.
    /// </summary>
    internal AreaElement(int ID, Struct2DProp stProp, int[] nodes) : base(ID, stProp != null ? stProp.ID : 0, nodes)
    {
        // A fourth node that is 0 or repeats the third or first node is counted as a triangle:
        // nodes {5, 6, 7, 7} or {5, 6, 7, 5} give 3, while {5, 6, 7, 8} gives 4; nodes needs at
        // least four entries unless its length is exactly 3.
        mLeftNativeNodeCount = 4;
        if (nodes.Length == 3)
            mLeftNativeNodeCount = 3;
        else
        {
            if (nodes[3] == 0 || nodes[3] == nodes[2] || nodes[3] == nodes[0])
                mLeftNativeNodeCount = 3;
        }

        mElemType = ELEMTYPE.AREA;
        if (stProp != null)
            mMatIndex = stProp.mMatIndex;
    }
    /// <summary>
    /// Parameters map by position, not by name: offz goes to mOffY, offy to MembraneThickness,
    /// offyTop to BendingThickness, offyBot to ShearThickness and offsetZ to mOffset.
    /// </summary>
    internal AreaElement(int ID, double angle, int propertyIndex, bool bIsSurfaceElement, int[] nodes, double offz, double offy, double offyTop, double offyBot, int matIndex, double offsetZ) : base(ID, 0, nodes)
    {
        mPropertyIndex = propertyIndex;
        mOrientationAngle = angle;
        mLeftNativeNodeCount = 4;
        if (nodes.Length == 3)
            mLeftNativeNodeCount = 3;
        else
        {
            if (nodes[3] == 0 || nodes[3] == nodes[2] || nodes[3] == nodes[0])
                mLeftNativeNodeCount = 3;
        }

        mElemType = ELEMTYPE.AREA;
        IsKType = bIsSurfaceElement;
        mOffY = offz;
        MembraneThickness = offy;
        BendingThickness = offyTop;
        ShearThickness = offyBot;
        mOffset = offsetZ;
        mMatIndex = matIndex;
    }
    /// <summary>
    /// Splits one text record into fields with TextFields.SplitFields and hands them to ParseLines,
    /// which returns null when the first field is not the expected tag.
    /// </summary>
    internal static AreaElement Parse(string strDef, StructureAnalysisModel m, double dimScale)
    {
        List<string> a = TextFields.SplitFields(strDef);
        return ParseLines(a, m, dimScale);
    }
    internal static AreaElement ParseLines(List<string> strs, StructureAnalysisModel m, double dimScale)
    {
        // The tag comparison ignores case; past this check, the record must supply sixteen fields,
        // indices 0 to 15.
        if (strs.Count < 1 || string.Compare(strs[0], StringTable.GetString(11686), true) != 0)
            return null;
        int ID = int.Parse(strs[1]);
        // The angle is parsed with a fixed format provider, whereas the later double fields use
        // double.Parse with the current culture.
        double ang = double.Parse(strs[2], ZenviNia.valleBex.ni);
        int index = int.Parse(strs[3]);
        StructElem.OrientationAxis axis = new StructElem.OrientationAxis(strs[4]);
        bool b = true;
        // Any value other than this one string leaves the surface flag true.
        if (strs[5] == StringTable.GetString(11736))
            b = false;
        // Four node fields are always read; a fourth node of 0, or equal to the third or first,
        // makes the constructor treat the element as a triangle.
        int[] nodes = new int[] { int.Parse(strs[6]), int.Parse(strs[7]), int.Parse(strs[8]), int.Parse(strs[9]) };
        // Fields 10 to 13 are multiplied by dimScale and end up in mOffY, MembraneThickness,
        // BendingThickness and ShearThickness respectively; with dimScale 0.001 a field of 200
        // becomes 0.2.
        double offY = double.Parse(strs[10]) * dimScale;
        double offYTop = double.Parse(strs[11]) * dimScale;
        double offYBot = double.Parse(strs[12]) * dimScale;
        double offz = double.Parse(strs[13]) * dimScale;
        int matindex = int.Parse(strs[14]);
        // The final offset field is not multiplied by dimScale.
        double offsetZ = double.Parse(strs[15]);
        AreaElement rc = new AreaElement(ID, ang, index, b, nodes, offY, offYTop, offYBot, offz, matindex, offsetZ);
        // Maps the axis field to a unit vector along plus or minus X, Y or Z; a field matching
        // none of the six strings leaves mOrientationVector as the constructor set it.
        if (strs[4] == StringTable.GetString(11740))
            rc.mOrientationVector = new Vector3d(1, 0, 0);
        else if (strs[4] == StringTable.GetString(11572))
            rc.mOrientationVector = new Vector3d(0, 1, 0);
        else if (strs[4] == StringTable.GetString(13988))
            rc.mOrientationVector = new Vector3d(0, 0, 1);
        else if (strs[4] == StringTable.GetString(13999))
            rc.mOrientationVector = new Vector3d(-1, 0, 0);
        else if (strs[4] == StringTable.GetString(13996))
            rc.mOrientationVector = new Vector3d(0, -1, 0);
        else if (strs[4] == StringTable.GetString(13963))
            rc.mOrientationVector = new Vector3d(0, 0, -1);
        return rc;
    }
    public override string ToString()
    {
        string matStr = StringTable.GetString(14146);
        Vector3d v = mOrientationVector;
        // IsParallelTo returns 1 for parallel, -1 for antiparallel and 0 otherwise, so a skewed
        // vector keeps the default text; a vector can match at most one world axis, so later
        // checks never overwrite an earlier match.
        if (v.IsValid)
        {
            int parallel = v.IsParallelTo(Vector3d.XAxis);
            if (parallel == 1) matStr = StringTable.GetString(14157);
            else if (parallel == -1) matStr = StringTable.GetString(14169);
            parallel = v.IsParallelTo(Vector3d.YAxis);
            if (parallel == 1) matStr = StringTable.GetString(14174);
            else if (parallel == -1) matStr = StringTable.GetString(13480);
            parallel = v.IsParallelTo(Vector3d.ZAxis);
            if (parallel == 1) matStr = StringTable.GetString(13485);
            else if (parallel == -1) matStr = StringTable.GetString(13489);
        }
        // Starts from the element's own values; a nonzero mPropertyID replaces all of them below.
        double offY = mOffY;
        double offYTop = MembraneThickness, offYBot = BendingThickness, offz = ShearThickness;
        int matIndex = mMatIndex;
        bool bSurf = IsKType;
        if (mPropertyID != 0)
        {
            Struct2DProp prop = ModelContext.mStructureModel.mProperties2D[mPropertyID];
            matIndex = prop.mMatIndex;
            // The property thickness is multiplied by 1000 and written in place of mOffY;
            // mThickness 0.2 gives 200.
            double th = prop.mThickness * 1000;
            offY = th;
            // Relative bending and membrane values are fractions of that scaled thickness: th 200
            // with a relative mBendingThickness of 0.5 gives 100, while absolute values pass
            // through unchanged.
            if (prop.mBendingRelative)
                offYBot = th * prop.mBendingThickness;
            else
                offYBot = prop.mBendingThickness;
            if (prop.mMembraneRelative)
                offYTop = th * prop.mMembraneThickness;
            else
                offYTop = prop.mMembraneThickness;
            offz = prop.mShearThickness;
            bSurf = prop.mIsKType;
        }
        // The fourth node prints as 0 unless mNodes has exactly four entries.
        return mID + StringTable.GetString(13470) + mOrientationAngle.ToString(ZenviNia.valleBex.niDOT) + StringTable.GetString(13470) + mPropertyIndex + StringTable.GetString(13470) + matStr + StringTable.GetString(13470) + (bSurf ? 'K' : 'M')
            + StringTable.GetString(13470) + mNodes[0] + StringTable.GetString(13470) + mNodes[1] + StringTable.GetString(13470) + mNodes[2] + StringTable.GetString(13470) + (mNodes.Length == 4 ? mNodes[3] : 0) + StringTable.GetString(13470)
            + offY + StringTable.GetString(13470) + offYTop + StringTable.GetString(13470) + offYBot + StringTable.GetString(13470) + offz + StringTable.GetString(13470) + matIndex + StringTable.GetString(13470) + mOffset + StringTable.GetString(13468);
    }
    /// <summary>
    /// Builds an IFC shell surface member from the corner vertices and the element's material, and
    /// stores it in mIfcMember before returning it.
    /// </summary>
    internal override Ifc.IfcStructuralMember ToIfcStructuralMember(Ifc.IfcStructuralAnalysisModel m, StructureAnalysisModel.ConvertToIfcOptions options, StructureModel.IfcCache cache)
    {
        List<Ifc.IfcVertexPoint> pts = new List<Ifc.IfcVertexPoint>();
        StructNode n1 = ModelContext.mStructureModel.mNodes[NodeA];
        StructNode n2 = ModelContext.mStructureModel.mNodes[NodeB], n3 = ModelContext.mStructureModel.mNodes[NodeC], n4 = ModelContext.mStructureModel.mNodes[NodeD];
        pts.Add(n1.IfcConnection.Vertex);
        pts.Add(n2.IfcConnection.Vertex);
        pts.Add(n3.IfcConnection.Vertex);
        StructMaterial mat = ModelContext.mStructureModel.mMaterials[mMatIndex];
        // The fourth vertex is added only for a positive fourth node that differs from the third
        // and first nodes, giving a triangular face otherwise; n4 is still looked up beforehand.
        if (NodeD > 0 && NodeD != NodeC && NodeD != NodeA)
            pts.Add(n4.IfcConnection.Vertex);
        Ifc.IfcFace face = new Ifc.IfcFace(pts, new List<int>());
        Ifc.IfcMaterial material = mat.ToIfcMaterial(m.Database, cache);
        Ifc.IfcStructuralSurfaceMember member = new Ifc.IfcStructuralSurfaceMember(m, face, Ifc.IfcStructuralSurfaceMemberTypeEnum.SHELL, mOffY, material, mID) { Name = mName };
        mIfcMember = member;
        return member;
    }
    /// <summary>
    /// Both labels are read from the string table once, when the class is initialized.
    /// </summary>
    internal static string LabelPrimary = StringTable.GetString(13338);
    internal static string LabelSecondary = StringTable.GetString(13418);
}
