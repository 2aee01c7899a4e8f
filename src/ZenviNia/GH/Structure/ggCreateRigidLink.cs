/*
 * Creates a master-slave constraint between two nodes under a given restraint and tracks it so it
 * can be released. SolveInstance calls allocateConstraint only after the master, slave and
 * restraint all read. It then records the new constraint's ID in mExistData and outputs it wrapped
 * as GH_StructObj. ClearData hands the whole ID list to releaseConstraint and only then empties
 * it.
 */
using System;
using System.Drawing;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using ZenviNia.GGRhino;
using Rhino.Geometry;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;

namespace ZenviNia.GH.Structure
{
    public class ggCreateRigidLink : valroLixCompStructureElement
    {
        public ggCreateRigidLink() : base(valroLix.mPref + "Constraint", "ggC", "Create Constraint (Master Slave)") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.tertiary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGeometryParameter("Master", "M", "Master Node", GH_ParamAccess.item);
            pManager.AddGeometryParameter("Slave", "S", "Slave Node", GH_ParamAccess.item);
            ggParamNodeRestraint piR = new ggParamNodeRestraint();
            pManager.AddParameter(piR, "Restraint", "R", "Restraint", GH_ParamAccess.item) ;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        { pManager.AddGenericParameter("Constraint", "C", "Constraint", GH_ParamAccess.item); }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Node ghm = null;
            GH_Node ghs = null;
            // Both geometry inputs are read as GH_Node; if either fails to read as a node, nothing
            // is produced.
            if (DA.GetData<GH_Node>(0, ref ghm) && DA.GetData<GH_Node>(1, ref ghs))
            {
                GH_NodeRestraint mNodeRestraint = new GH_NodeRestraint();
                if (DA.GetData<GH_NodeRestraint>(2, ref mNodeRestraint))
                {
                    StructObj newConstraint = valroLixUtil.allocateConstraint(ghm.Value, ghs.Value, mNodeRestraint.Value);

                    // Recording the ID here is what lets ClearData release this constraint before
                    // the next solve.
                    mExistData.Add(newConstraint.ID);
                    DA.SetData(0, new GH_StructObj(newConstraint));
                }
            }
        }
        public override void ClearData()
        {
            // The list is passed whole rather than one ID at a time, unlike the finite element
            // components; clearing first would leave the constraints unreleased.
            valroLixUtil.releaseConstraint(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
        public override Guid ComponentGuid { get { return new Guid("c3d50b3b-5dd1-420c-9bfb-b5da24d923b2"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.BeamRelease; } }
    }
}
