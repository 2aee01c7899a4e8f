/*
 * Hidden component that converts a mesh into finite elements with a single property, a node
 * coincidence tolerance and a Quads flag. The property comes from a GH_Struct2dProp or a value
 * castable to int, and the solve stops without output otherwise. A negative tolerance is resolved
 * to the active document's absolute tolerance, or 0.0001 when no document is open. The Quads value
 * is passed as MeshGenFE's flag argument, and the element IDs it creates are stored in mExistData
 * so ClearData releases them before the next solve.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Grasshopper.Kernel;
using Rhino.Geometry;

using Grasshopper.Kernel.Types;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;

namespace ZenviNia.GH.Structure
{
    public class ggFEConvMeshSS_OBSOLETE : valroLixCompStructureElement
    {

        public ggFEConvMeshSS_OBSOLETE()
          : base(valroLix.mPref + "MeshConvertFiniteElements", "ggMFE", "Create Structural Finite Elements from mesh")
        {
            Hidden = true;
        }
        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.hidden; }
        }
        public override void ClearData()
        {
            // Releases each element recorded by earlier solves, then empties the list and clears
            // the base data.
            for (int i = 0; i < mExistData.Count; i++)
                valroLixUtil.releaseFE(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Prop", "P", "Struct 2D Property", GH_ParamAccess.item);
            pManager.AddMeshParameter("Mesh", "M", "Mesh", GH_ParamAccess.item);
            pManager.AddNumberParameter("Tolerance", "T", "Tolerance for locating nodes, negative denotes use Rhino Plugin value", GH_ParamAccess.item, -1);
            // Defaults to true, so an unconnected Quads input passes true to MeshGenFE.
            pManager.AddBooleanParameter("Quads", "Q", "Ignore Quads with warping or aspect ratios, set to False if you wish to ignore, particularly for membrane form finding", GH_ParamAccess.item, true);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGeometryParameter("Structure Model Finite Elements", "E", "Structural Model FE", GH_ParamAccess.list);
            pManager.AddGeometryParameter("Structure Model Nodes", "N", "Structural Model Nodes", GH_ParamAccess.list);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Mesh mesh = null;
            IGH_Goo ighProp = null;
            if (DA.GetData(0, ref ighProp))
            {
                int propID = 0;
                GH_Struct2dProp structProp = ighProp as GH_Struct2dProp;
                if (structProp != null)
                    propID = structProp.Value.ID;
                else if (!ighProp.CastTo<int>(out propID))
                    return;

                int index = 1;
                // gh_int is fixed at 1 and becomes the group of every generated element.
                GH_Integer gh_int = new GH_Integer(1);
                if (DA.GetData(index++, ref mesh))
                {
                    GH_Number coincTol = null;
                    DA.GetData(index++, ref coincTol);
                    GH_Boolean ghIgnore = null;
                    DA.GetData(index++, ref ghIgnore);
                    // nodes starts null and is assigned through MeshGenFE's out parameter before
                    // its Count is read.
                    List<StructNode> nodes = null;
                    IStructNode crossTie = null;
                    // force is fixed false, so mDummy is false for all elements.
                    GH_Boolean force = new GH_Boolean(false);
                    double tol = coincTol.Value;

                    // For example, a Tolerance of -1 with no open document gives tol = 0.0001.
                    if (coincTol.Value < 0)
                    {
                        Rhino.RhinoDoc rdoc = Rhino.RhinoDoc.ActiveDoc;
                        if (rdoc != null)
                            tol = rdoc.ModelAbsoluteTolerance;
                        else
                            tol = 0.0001;
                    }
                    Mesh mABC = new Mesh();
                    StructElem.StructFiniteElemAtts atts = new StructElem.StructFiniteElemAtts() { mGroup = gh_int.Value, mDummy = force.Value, mCoincTol = tol };

                    // The Quads value is passed as the flag, orientation and angle lists are null,
                    // and crossTie is null. The shape-check mesh in mABC is not output.
                    List<IStructFiniteElement> fe = valroLixUtil.MeshGenFE(new List<int>() { propID }, mesh.Value, atts, out nodes, ghIgnore.Value, null, null, crossTie, out mABC);

                    List<GH_FiniteElem> finElems = new List<GH_FiniteElem>(fe.Count);
                    // Null entries are skipped, so only created elements are output and recorded
                    // for release.
                    for (int i = 0; i < fe.Count; i++)
                    {
                        if (fe[i] != null)
                        {
                            mExistData.Add(fe[i].ID);
                            finElems.Add(new GH_FiniteElem(fe[i]));
                        }
                    }
                    DA.SetDataList(0, finElems);
                    List<GH_Node> ghNodes = new List<GH_Node>(nodes.Count);
                    for (int i = 0; i < nodes.Count; i++)
                        ghNodes.Add(new GH_Node(nodes[i]));
                    DA.SetDataList(1, ghNodes);
                }
            }
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("{567075e0-b25e-468b-9f2b-a66fc1ae43bd}"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get { return valroLix.mGenFE; }
        }
    }
}
