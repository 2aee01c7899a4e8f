/*
 * Grasshopper components that turn properties, nodes, points and breps into structural finite
 * elements, plus a parameter for area element types and a component that packs generation options.
 * The element-making components pass their inputs to valroLixUtil allocation or meshing calls.
 * They wrap each returned element for output and record its ID in mExistData. Their ClearData
 * overrides release every recorded ID before emptying the list, so elements from the previous
 * solve are given back before the next one. The options component's output feeds the brep meshing
 * component, which scales the stored tolerance back or falls back to the document tolerance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using ZenviNia.GGRhino;
using Rhino.Geometry;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.GH.Params;
using System.Linq;
using static ZenviNia.valroLixUtil;
using ZenviNia.Structure.Props;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Wraps Struct2DProp.PROP2DTYPE in the ggEnumParam base so its values can be picked as a
    /// parameter.
    /// </summary>
    public class ggAreaType : ggEnumParam<Struct2DProp.PROP2DTYPE> { 
        public ggAreaType() : base("ReferenceData", "AreaElemType") {}
        public override Guid ComponentGuid { get { return new Guid("{019365b2-a0e1-4bd1-b210-39c298754d78}"); } }
        protected override Bitmap Icon { get { return Properties.Resources.NodeRestraint; } }
    }

    /// <summary>
    /// Builds one finite element from a property and three or four corners, each given as a node, a
    /// node ID or a point; it outputs a second element too when the allocator returns one.
    /// </summary>
    public class ggCreateFE : valroLixCompStructureElement
    {
        public ggCreateFE() : base(valroLix.mPref + "CreateFiniteElement", "ggFE", "Create Structural Finite Element from points") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }
        public override void ClearData()
        {
            // Releases each element created by earlier solves; this loop must run before Clear,
            // which discards the only record of those IDs.
            for (int i = 0; i < mExistData.Count; i++)
                valroLixUtil.releaseFE(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Prop", "P", "Struct 2D Property", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node", "N1", "First Node or Point", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node 2", "N2", "Second Node or Point", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node 3", "N3", "Third Node or Point", GH_ParamAccess.item);
            pManager.AddGenericParameter("Node 4", "N4", "Fourth Node or Point", GH_ParamAccess.item);
            pManager.AddNumberParameter("Angle", "A", "Axis orientation Angle (Degrees)", GH_ParamAccess.item, 0.0);
            pManager.AddBooleanParameter("Quad", "Q", "Split non-compliant Quad Elements", GH_ParamAccess.item, true);
            // Marking the fourth node optional lets a component with only three corners wired
            // still reach SolveInstance; the angle and quad flag also have registered defaults.
            pManager[5].Optional = true;
            pManager[4].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        { pManager.AddGenericParameter("Structure Model Finite Element", "E", "Structural Model FE", GH_ParamAccess.list); }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo prop = null;
            if (DA.GetData(0, ref prop))
            {
                // A 2D property supplies its own ID, an integer is taken as the ID, and anything
                // else must cast to int; otherwise the solve stops with an error and no output, so
                // the initial 1 is never used.
                int mProp = 1;
                if (prop is GH_Struct2dProp)
                    mProp = (prop as GH_Struct2dProp).Value.ID;
                else if (prop is GH_Integer)
                    mProp = (prop as GH_Integer).Value;
                else if (prop.CastTo(out int id))
                    mProp = id;
                else
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Unrecognized Property!");
                    return;
                }
                // num walks input indices 1 to 6; the post-increment runs even when GetData fails,
                // so the angle is always read from index 5 and quad from index 6 whether or not a
                // fourth corner was supplied.
                int num = 1;
                IGH_Goo goo1 = null, goo2 = null, goo3 = null, goo4 = null;
                Point3d pt1 = Point3d.Unset, pt2 = Point3d.Unset, pt3 = Point3d.Unset, pt4 = Point3d.Unset;
                // Each corner slot starts as a distinct negative ID and an unset point; a supplied
                // input overwrites exactly one of the pair: the ID for nodes and integers, the
                // point for anything convertible to a point.
                int n1 = -1, n2 = -2, n3 = -3, n4 = -4;
                // pt is shared scratch for all four conversions and is copied into a corner only
                // when that conversion succeeds.
                Point3d pt = Point3d.Unset;
                // The nested reads require the first three corners in order; a missing one skips
                // the rest, and an unconvertible one ends the solve silently with no output and no
                // message.
                if (DA.GetData(num++, ref goo1))
                {
                    if (goo1 is GH_Integer)
                        n1 = (goo1 as GH_Integer).Value;
                    else if (goo1 is GH_Node)
                        n1 = (goo1 as GH_Node).Value.ID;
                    else if (GH_Convert.ToPoint3d(goo1, ref pt, GH_Conversion.Both))
                        pt1 = pt;
                    else
                        return;
                    if (DA.GetData(num++, ref goo2))
                    {
                        if (goo2 is GH_Integer)
                            n2 = (goo2 as GH_Integer).Value;
                        else if (goo2 is GH_Node)
                            n2 = (goo2 as GH_Node).Value.ID;
                        else if (GH_Convert.ToPoint3d(goo2, ref pt, GH_Conversion.Primary) || GH_Convert.ToPoint3d(goo2, ref pt, GH_Conversion.Secondary))
                            pt2 = pt;
                        else
                            return;
                        if (DA.GetData(num++, ref goo3))
                        {
                            if (goo3 is GH_Integer)
                                n3 = (goo3 as GH_Integer).Value;
                            else if (goo3 is GH_Node)
                                n3 = (goo3 as GH_Node).Value.ID;
                            else if (GH_Convert.ToPoint3d(goo3, ref pt, GH_Conversion.Primary) || GH_Convert.ToPoint3d(goo3, ref pt, GH_Conversion.Secondary))
                                pt3 = pt;
                            else
                                return;
                            // A missing fourth corner leaves n4 at -4 and pt4 unset, and the
                            // element is requested with only three given corners.
                            if (DA.GetData(num++, ref goo4))
                            {
                                if (goo4 is GH_Integer)
                                    n4 = (goo4 as GH_Integer).Value;
                                else if (goo4 is GH_Node)
                                    n4 = (goo4 as GH_Node).Value.ID;
                                else if (GH_Convert.ToPoint3d(goo4, ref pt, GH_Conversion.Primary) || GH_Convert.ToPoint3d(goo4, ref pt, GH_Conversion.Secondary))
                                    pt4 = pt;
                                else
                                    return;
                            }
                            GH_Number angleDegrees = null;
                            // If the angle cannot be read, zero degrees is used, matching the
                            // registered default.
                            if (!DA.GetData(num++, ref angleDegrees))
                                angleDegrees = new GH_Number(0.0);
                            // dummy is never read from an input, so every element made here has
                            // mDummy set to false.
                            GH_Boolean dummy = new GH_Boolean(false);
                            GH_Boolean quad = new GH_Boolean(true);
                            // quad stays true if index 6 yields nothing; it becomes the last
                            // allocateFE argument, the input described as splitting non-compliant
                            // quads.
                            DA.GetData(num++, ref quad);
                            IStructFiniteElement newFE2 = null;
                            StructElem.StructFiniteElemAtts att = new StructElem.StructFiniteElemAtts() { mDummy = dummy.Value };
                            // allocateFE may fill newFE2 through the ref argument; a null main
                            // result means nothing is output and nothing is recorded.
                            IStructFiniteElement mNewFe = valroLixUtil.allocateFE(mProp, n1, n2, n3, n4, pt1, pt2, pt3, pt4,null, Vector3d.Unset, angleDegrees.Value, ref newFE2, att, quad.Value);
                            if (mNewFe != null)
                            {
                                List<GH_FiniteElem> piRes = new List<GH_FiniteElem>();
                                piRes.Add(new GH_FiniteElem(mNewFe));
                                // IDs are recorded only after allocation returns an element, so
                                // ClearData later releases both the main element and any second
                                // one that was output.
                                mExistData.Add(mNewFe.ID);
                                if (newFE2 != null)
                                {
                                    piRes.Add(new GH_FiniteElem(newFE2));
                                    mExistData.Add(newFE2.ID);
                                }
                                DA.SetDataList(0, piRes);
                            }                            
                        }
                    }
                }
            }
        }
        public override Guid ComponentGuid { get { return new Guid("{4313dfd8-c386-4241-b084-8813c4b82dd7}"); } }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mAddFE; } }
    }
    /// <summary>
    /// Packs a tolerance, a quad triangulation flag and the lowest node and element IDs into one
    /// FiniteElementOptions value for the brep meshing component.
    /// </summary>
    public class ggFEGenOptions : valroLixCompStructureAttributes
    {
        public ggFEGenOptions() : base(valroLix.mPref + "FiniteElementGenerationOption", "ggFEO", "Options for generation of Finite Element") { Hidden = true; }
        public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddNumberParameter("Tolerance", "T", "Tolerance for locating nodes, negative denotes use Rhino Plugin value", GH_ParamAccess.item, -1.0);
            pManager.AddBooleanParameter("Quads", "Q", "Triangulate Quads with warping or aspect ratios, set to False if you wish to ignore, particularly for membrane form finding", GH_ParamAccess.item, true);
            pManager.AddIntegerParameter("LowNodeID", "N", "Lowest acceptable id for generated nodes", GH_ParamAccess.item, 1);
            pManager.AddIntegerParameter("LowElemID", "E", "Lowest acceptable id for generated elements", GH_ParamAccess.item, 1);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        { pManager.AddGenericParameter("Finite Element generation options", "O", "Finite Element generation options", GH_ParamAccess.item); }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            double tol = 0;
            // When nothing is wired, the registered default of -1 replaces the local 0, so the
            // negative sentinel is what normally arrives.
            DA.GetData(0, ref tol);
            bool tri = false;
            // The registered default true, not the local false, applies when the input is unwired.
            DA.GetData(1, ref tri);
            int ln = 1;
            int le = 1;
            DA.GetData(2, ref ln);
            DA.GetData(3, ref le);
            // The tolerance is stored after multiplying by mScaleFromCAD; ggFEMeshBrep applies
            // mScaleToCAD to mToleranceMetre when reading it back.
            GH_FiniteElemOptions mRes = new GH_FiniteElemOptions(new FiniteElementOptions(tri, tol * GGRhino.GGRhino.mScaleFromCAD, ln, le));
            DA.SetData(0, mRes);
        }
        public override Guid ComponentGuid { get { return new Guid("{5e4e80d3-2dc7-4cc2-9a76-0ef4f308fd19}"); } }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mGenFE; } }
    }

    /// <summary>
    /// Meshes a brep into finite elements of one 2D property at a target edge size, with optional
    /// extra points and options, and outputs both the elements and the nodes the mesher produced.
    /// </summary>
    public class ggFEMeshBrep : valroLixCompStructureElement
    {
        public ggFEMeshBrep() : base(valroLix.mPref + "BrepConvertFiniteElements", "ggBFE", "Create Structural Finite Elements from brep with plane faces") { Hidden = true; }
        public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }
        /// <summary>
        /// Uses the same release-then-clear order as ggCreateFE.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                valroLixUtil.releaseFE(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Prop", "P", "Struct 2D Property", GH_ParamAccess.item);
            pManager.AddBrepParameter("Brep", "B", "Brep with planar faces", GH_ParamAccess.item);
            pManager.AddNumberParameter("Size", "S", "Target Mesh edge length", GH_ParamAccess.item);
            pManager.AddPointParameter("Points", "P", "Points to include in mesh", GH_ParamAccess.list);
            pManager.AddGenericParameter("Options", "O", "Finite Element generation Options", GH_ParamAccess.item);
            pManager[3].Optional = pManager[4].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGeometryParameter("Structure Model Finite Elements", "E", "Structural Model FE", GH_ParamAccess.list);
            pManager.AddGeometryParameter("Structure Model Nodes", "N", "Structural Model Nodes", GH_ParamAccess.list);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            Brep br = null;
            GH_Struct2dProp prop = null;
            // Nothing is produced unless the property, brep and size all read; the points and
            // options inputs may be absent.
            if (DA.GetData(0, ref prop))
            {
                double s = 0;
                // A default-constructed FiniteElementOptions is used when no options are wired.
                FiniteElementOptions opt = new FiniteElementOptions();
                GH_FiniteElemOptions gopt = new GH_FiniteElemOptions();
                List<Point3d> pts = new List<Point3d>();
                int dummy = 1;
                if (DA.GetData(1, ref br) && DA.GetData(2, ref s))
                {
                    DA.GetDataList(3, pts);
                    if (DA.GetData(4, ref gopt))
                        opt = gopt.Value;
                    List<StructNode> nodes = new List<StructNode>();
                    // A negative mToleranceMetre ignores the scaled value and takes the active
                    // document's absolute tolerance, or 0.0001 when no document is active.
                    double tol = opt.mToleranceMetre * GGRhino.GGRhino.mScaleToCAD;
                    if (opt.mToleranceMetre < 0)
                    {
                        var scriptdoc = Rhino.RhinoDoc.ActiveDoc;
                        if (scriptdoc != null)
                            tol = scriptdoc.ModelAbsoluteTolerance;
                        else
                            tol = 0.0001;
                    }
                    // These attributes carry the lowest element and node IDs and the resolved
                    // tolerance into the mesher.
                    StructElem.StructFiniteElemAtts att = new StructElem.StructFiniteElemAtts(opt.mLowElem, "", dummy, System.Drawing.Color.Empty, false, opt.mLowNode, null, null, tol);
                    // MeshFacetedBrep returns the elements and fills nodes through its out
                    // argument; null entries are skipped below, so the element output can be
                    // shorter than fes.
                    var fes = MeshFacetedBrep(prop.Value.ID, br, att, pts, s, out nodes, true);
                    List<GH_FiniteElem> piRes = new List<GH_FiniteElem>(fes.Count);
                    foreach (var fe in fes)
                    {
                        if (fe != null)
                        {
                            mExistData.Add(fe.ID);
                            piRes.Add(new GH_FiniteElem(fe));
                        }
                    }
                    DA.SetDataList(0, piRes);
                    // Every node returned by the mesher is wrapped for the second output without
                    // filtering.
                    var gnodes = nodes.ConvertAll(x => new GH_Node(x));
                    DA.SetDataList(1, gnodes);
                }
            }
        }
        public override Guid ComponentGuid { get { return new Guid("2C6346A3-9F50-4713-949E-26DC9BAC64DB"); } }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mGenFE; } }
    }
}
