/*
 * Finds or creates a structural node at a point through valroLixUtil.allocateNode, with optional
 * restraint, spring support, lowest acceptable ID and matching tolerance, and outputs it as a
 * GH_Node. It follows the same steps as the direction-aware node component but has no direction
 * input, so its ID and tolerance inputs sit one index lower. Each allocated node's ID is kept in
 * mExistData, and ClearData passes every kept ID to valroLixUtil.releaseNode before the base
 * clears its data.
 */
using System;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure;
using ZenviNia.GGRhino;
using System.Linq;

namespace ZenviNia.GH.Structure
{
    public class ggCreateOrFindNodeSS_OBSOLETE : valroLixCompStructureElement
    {
        public ggCreateOrFindNodeSS_OBSOLETE()
        : base(valroLix.mPref + "CreateOrFindNode", "ggNode", "Locate Existing or Create Structural Node")
        { }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddPointParameter("Point", "P", "Coordinate of Node", GH_ParamAccess.item);
            ggParamNodeRestraint restraint = new ggParamNodeRestraint();
            pManager.AddParameter(restraint, "Restraint", "R", "Node Restraint", GH_ParamAccess.item);
            pManager.AddGenericParameter("Spring Support", "S", "Spring Support", GH_ParamAccess.item);
            pManager.AddIntegerParameter("LowNodeID", "I", "Lowest Acceptable Node ID", GH_ParamAccess.item);
            // The default tolerance is 0.001 scaled by GGRhino.mScaleToCAD, evaluated when the
            // inputs are registered.
            double def = 0.001 * GGRhino.GGRhino.mScaleToCAD;
            pManager.AddNumberParameter("Tol", "T", "Tolerance for detection of existing nodes, negative denotes use plugin setting from Rhino document", GH_ParamAccess.item, def);
            // Only the point is required; tolerance is not marked optional but always carries the
            // default above.
            pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Node", "N", "Structural Model Node", GH_ParamAccess.item);
        }
        public override void ClearData()
        {
            // Releases happen before the list is cleared, so every ID recorded during solving is
            // handed back.
            for (int i = 0; i < mExistData.Count; i++)
                valroLixUtil.releaseNode(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Point point = null;
            // A missing or invalid point produces no output and allocates nothing.
            if (DA.GetData(0, ref point) && point.IsValid)
            {
                StructNodeAttributes atts = null;
                GH_NodeRestraint r = new GH_NodeRestraint();
                if (DA.GetData(1, ref r))
                {
                    atts = new StructNodeAttributes();
                    atts.Restraint = r.Value;
                }
                GH_NodeSupport es = new GH_NodeSupport();
                if (DA.GetData(2, ref es))
                {
                    // Attributes are created here only when no restraint created them first, so
                    // one object holds both settings.
                    if (atts == null) atts = new StructNodeAttributes();
                    atts.SupportStiffness = es.Value;
                }
                int lowid = 1;
                // Without an ID input, the attributes' mLowID is used when attributes exist; with
                // neither, the ID stays 1.
                if (!DA.GetData(3, ref lowid) && atts != null)
                    lowid = atts.mLowID;
                double tol = 0;
                DA.GetData(4, ref tol);
                // A negative tolerance such as -1 becomes the active document's absolute
                // tolerance, or 0.001 when no document is open; zero or positive values pass
                // through unchanged.
                if(tol<0)
                {
                    Rhino.RhinoDoc doc = Rhino.RhinoDoc.ActiveDoc;
                    if(doc == null)
                        tol = 0.001;
                    else
                        tol = doc.ModelAbsoluteTolerance;
                }
                GH_Node gn = new GH_Node(valroLixUtil.allocateNode(point.Value, atts, lowid, tol, true));
                // The ID is recorded so that ClearData can release this node later.
                mExistData.Add(gn.Value.ID);
                DA.SetData(0, gn);
            }
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            // Saves only the base class data.
            bool result = base.Write(writer);
            return result;
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("{EA6A6444-B24A-4379-8DAC-9EAC4E199F97}"); }
        }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mAddNode; } }
        internal static string mType = "Node";
    }
}
