/*
 * Finds or creates a structural node at an input point through valroLixUtil.allocateNode,
 * optionally with a restraint, and outputs it as a GH_Node. The ID of each returned node goes into
 * mExistData. ClearData passes every stored ID to valroLixUtil.releaseNode before the base clears
 * its data. A StructNodeAttributes object is built only when a restraint is supplied; otherwise
 * allocateNode receives null attributes.
 */
using System;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure;
using ZenviNia.GGRhino;
using Rhino;

namespace ZenviNia.GH.Structure
{
    public class drariVoCreateOrFindNodeAttsSS2_OBSOLETE : valroLixCompStructureElement
    {
        public drariVoCreateOrFindNodeAttsSS2_OBSOLETE()
        : base(valroLix.mPref + "CreateOrFindNode", "ggNode", "Locate Existing or Create Structural Node")
        { }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddPointParameter("Point", "P", "Coordinate of Node", GH_ParamAccess.item);
            ggParamNodeRestraint restraint = new ggParamNodeRestraint();
            pManager.AddParameter(restraint, "Restraint", "R", "Node Restraint", GH_ParamAccess.item);
            pManager.AddIntegerParameter("LowNodeID", "I", "Lowest Acceptable Node ID", GH_ParamAccess.item);
            pManager.AddNumberParameter("Tol", "T", "Tolerance for detection of existing nodes, negative denotes use plugin setting from Rhino document", GH_ParamAccess.item, -1);
            // Only the point is required; restraint, lowest ID and tolerance may be left
            // unconnected.
            pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Node", "N", "Structural Model Node", GH_ParamAccess.item);
        }
        public override void ClearData()
        {
            // Releases happen before the list is cleared, so that every ID recorded during solving
            // is handed back.
            for (int i = 0; i < mExistData.Count; i++)
                valroLixUtil.releaseNode(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Point point = null;
            // A missing or invalid point gives no output and allocates nothing.
            if (DA.GetData(0, ref point) && point.IsValid)
            {
                StructNodeAttributes atts = null;
                GH_NodeRestraint r = new GH_NodeRestraint();
                if (DA.GetData(1, ref r))
                {
                    atts = new StructNodeAttributes();
                    atts.Restraint = r.Value;
                }
                // Starts at 1, so with no ID input and no restraint the node is requested with a
                // lowest ID of 1.
                GH_Integer iLowID = new GH_Integer(1);
                // When no ID is supplied but attributes exist, the attributes' mLowID is used.
                if (!DA.GetData(2, ref iLowID) && atts != null)
                    iLowID.Value = atts.mLowID;
                GH_Number tol = null;
                DA.GetData(3, ref tol);
                // A negative tolerance is clamped to zero here: the default -1 becomes Math.Max(0,
                // -1) = 0, while 0.01 passes through unchanged.
                GH_Node gn = new GH_Node(valroLixUtil.allocateNode(point.Value, atts, iLowID.Value, Math.Max(0, tol.Value), true));
                // The ID is stored rather than the node because ClearData passes these entries to
                // releaseNode.
                mExistData.Add(gn.Value.ID);
                DA.SetData(0, gn);
            }
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            bool result = base.Write(writer);
            // Saves only the base class data.
            return result;
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("{e416726b-2fce-4a23-ab80-4fae33309742}"); }
        }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mAddNode; } }
    }
}
