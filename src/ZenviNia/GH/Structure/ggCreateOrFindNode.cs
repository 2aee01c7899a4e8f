/*
 * Finds or creates a structural node at a point through valroLixUtil.allocateNode and outputs it
 * as a GH_Node. Optional inputs supply a restraint, a spring support, a direction code, a lowest
 * acceptable ID and a matching tolerance. Restraint and support share one StructNodeAttributes
 * object, which exists only when at least one of them is given. The direction string is checked
 * before allocation, so a rejected string allocates nothing. Each allocated node's ID goes into
 * mExistData, and ClearData passes every stored ID to valroLixUtil.releaseNode.
 */
using System;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure;
using ZenviNia.GGRhino;
using Rhino;

namespace ZenviNia.GH.Structure
{
    public class ggCreateOrFindNode : valroLixCompStructureElement
    {
        public ggCreateOrFindNode()
        : base(valroLix.mPref + "CreateOrFindNode", "ggNode", "Locate Existing or Create Structural Node")
        { }
        public override GH_Exposure Exposure { get { return GH_Exposure.tertiary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddPointParameter("Point", "P", "Coordinate of Node", GH_ParamAccess.item);
            ggParamNodeRestraint restraint = new ggParamNodeRestraint();
            pManager.AddParameter(restraint, "Restraint", "R", "Node Restraint", GH_ParamAccess.item);
            pManager.AddGenericParameter("Spring Support", "S", "Spring Support", GH_ParamAccess.item);
            pManager.AddTextParameter("Direction", "D", "6 Character direction string, B (Bi-Directional), P (Positive Only), N (Negative Only", GH_ParamAccess.item, "BBBBBB");
            pManager.AddIntegerParameter("LowNodeID", "I", "Lowest Acceptable Node ID", GH_ParamAccess.item);
            // The default tolerance is 0.001 scaled by GGRhino.mScaleToCAD, taken once when the
            // inputs are registered.
            double def = 0.001 * GGRhino.GGRhino.mScaleToCAD;
            pManager.AddNumberParameter("Tol", "T", "Tolerance for detection of existing nodes, negative denotes use plugin setting from Rhino document", GH_ParamAccess.item, def);
            // Tolerance is not marked optional but always has the default above to fall back on.
            pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = true;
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
                    // The object created for the restraint is reused, so restraint and support
                    // stiffness end up on one set of attributes.
                    if (atts == null) atts = new StructNodeAttributes();
                    atts.SupportStiffness = es.Value;
                }
                int lowid = 1;
                // The ID input is at index 4 because direction sits at 3. With no ID input, the
                // attributes' mLowID is used when attributes exist; otherwise the ID stays 1.
                if (!DA.GetData(4, ref lowid) && atts != null)
                    lowid = atts.mLowID;
                double tol = 0;
                DA.GetData(5, ref tol);
                // A negative tolerance takes the active document's absolute tolerance, or 0.001
                // when no document is open; zero or positive values are used as given.
                if (tol < 0)
                {
                    Rhino.RhinoDoc doc = RhinoDoc.ActiveDoc;
                    if (doc == null)
                        tol = 0.001;
                    else
                        tol = doc.ModelAbsoluteTolerance;
                }
                string direction = "BBBBBB";
                if (DA.GetData<string>(3, ref direction))
                {
                    // Normalization example: " bpnbbb " becomes "BPNBBB", which has length 6 and
                    // only B, P or N characters, so it passes; "BBBBB" (length 5) or "BBBBBX"
                    // fails.
                    direction = direction.ToUpper().Trim();
                    bool ok = (direction.Length == 6);
                    if (ok)
                    {
                        foreach (char c in direction)
                            if (c != 'B' && c != 'P' && c != 'N')
                                ok = false;
                    }
                    if (!ok)
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Invalid direction string " + direction);
                        // This return comes before allocateNode, so a rejected string registers no
                        // node and adds no ID.
                        return;
                    }
                }
                StructNode n = valroLixUtil.allocateNode(point.Value, atts, lowid, tol, true);
                // The code is set on the node that is returned after allocation; without a
                // direction input it stays "BBBBBB".
                n.DirectionCode = direction;
                GH_Node gn = new GH_Node(n);
                // The ID is stored so that ClearData can release this node.
                mExistData.Add(gn.Value.ID);
                DA.SetData(0, gn);
            }
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            bool result = base.Write(writer);
            return result;
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("cfdf2248-efb8-47bf-87e3-8d67e885bca1"); }
        }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mAddNode; } }
        internal static string mType = "Node";
    }
}
