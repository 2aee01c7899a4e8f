/*
 * Hidden component that builds finite elements from a mesh using a single property and a node
 * coincidence tolerance. The property is taken from a GH_Struct2dProp or from any value that casts
 * to int; otherwise the solve ends with no output. A negative tolerance is replaced by the active
 * Rhino document's absolute tolerance, or 0.0001 with no document. valroLixUtil.MeshGenFE then
 * produces the elements and nodes, and the element IDs are stored in mExistData so ClearData
 * releases them on the next recompute.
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
    public class ggFEConvMeshSS3_OBSOLETE : valroLixCompStructureElement
    {

        public ggFEConvMeshSS3_OBSOLETE()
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
            // Releases every recorded element ID, then clears the list and the base data.
            for (int i = 0; i < mExistData.Count; i++)
                valroLixUtil.releaseFE(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Prop", "P", "Struct 2D Property", GH_ParamAccess.item);
            pManager.AddMeshParameter("Mesh", "M", "Mesh", GH_ParamAccess.item);
            // The default of -1 means an unconnected Tolerance input selects the document
            // tolerance.
            pManager.AddNumberParameter("Tolerance", "T", "Tolerance for locating nodes, negative denotes use Rhino Plugin value", GH_ParamAccess.item, -1);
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
                // Casting failure ends the solve; propID keeps 0 only while it is being filled by
                // CastTo.
                if (structProp != null)
                    propID = structProp.Value.ID;
                else if (!ighProp.CastTo<int>(out propID))
                    return;

                int index = 1;
                if (DA.GetData(index++, ref mesh))
                {
                    GH_Number coincTol = null;
                    // The Tolerance input has a default, so this read normally fills coincTol even
                    // when nothing is wired in.
                    DA.GetData(index++, ref coincTol);
                    List<StructNode> nodes = new List<StructNode>();
                    double tol = coincTol.Value;

                    // For example, -1 with an open document uses its ModelAbsoluteTolerance, while
                    // 0.01 is used as given.
                    if (coincTol.Value < 0)
                    {
                        Rhino.RhinoDoc rdoc = Rhino.RhinoDoc.ActiveDoc;
                        if (rdoc != null)
                            tol = rdoc.ModelAbsoluteTolerance;
                        else
                            tol = 0.0001;
                    }
                    Mesh mABC = new Mesh();
                    // Only the coincidence tolerance is set; every other attribute keeps its
                    // default.
                    StructElem.StructFiniteElemAtts atts = new StructElem.StructFiniteElemAtts() { mCoincTol = tol };

                    // The single property is wrapped in a one-item list. The flag argument is
                    // fixed true, orientation vectors, angles and cross-tie are null, and the mABC
                    // mesh returned is not output.
                    List<IStructFiniteElement> fe = valroLixUtil.MeshGenFE(new List<int>() { propID }, mesh.Value, atts, out nodes, true, null, null, null, out mABC);

                    List<GH_FiniteElem> finElems = new List<GH_FiniteElem>(fe.Count);
                    // Null elements are skipped, so the output list and mExistData contain only
                    // created elements.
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
            get { return new Guid("{9b087c97-4e27-43d9-b3f9-2d480b79b847}"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get { return valroLix.mGenFE; }
        }
    }
}
