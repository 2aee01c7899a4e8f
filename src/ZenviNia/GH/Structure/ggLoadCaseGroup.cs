/*
 * Creates a load case group from a name, a lowest acceptable ID (default 1) and a list of integer
 * load case or combination IDs through valroLixUtil.allocateLoadCaseGroup. All three inputs must
 * be retrieved in order, otherwise nothing is allocated and the output stays empty. Each allocated
 * group's ID is recorded in mExistData, and ClearData releases the groups one at a time through
 * valroLixUtil.releaseCaseGroup.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using Grasshopper.Kernel;
using ZenviNia.Structure;

namespace ZenviNia.GH.Structure
{
    public class ggLoadCaseGroup : valroLixComp
    {
        public ggLoadCaseGroup()
          : base(valroLix.mPref + "LoadCaseGroup", "ggLGC", "Create Load Case Group", valroLix.mGHCat, valroLix.mGHSubCat + "Loads")
        { }
        public override Guid ComponentGuid { get { return new Guid("2c35a0f1-87c1-4957-a9a0-dc6ec77d3e2a"); } }

        public override GH_Exposure Exposure { get { return GH_Exposure.primary; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddIntegerParameter("ID", "I", "Lowest Acceptable ID", GH_ParamAccess.item, 1);
            // An empty or unconnected list makes GetDataList fail, so no group is created.
            pManager.AddIntegerParameter("Cases or Combination", "C", "Load Cases or combinations integer ids", GH_ParamAccess.list);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("CaseGroup", "G", "Load Case Group", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = null;
            // The nested checks stop at the first input that cannot be read, so a missing name, ID
            // or list skips the allocation entirely.
            if (DA.GetData(0, ref name))
            {
                int id = 0;
                if (DA.GetData(1, ref id))
                {
                    List<int> oIDs = new List<int>();
                    if (DA.GetDataList(2, oIDs))
                    {
                        StructObj res = valroLixUtil.allocateLoadCaseGroup(id, name, oIDs);
                        // The ID is recorded so ClearData can release this group.
                        base.mExistData.Add(res.ID);
                        DA.SetData(0, new GH_StructObj(res));
                    }
                }
            }
        }

        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }

        /// <summary>
        /// Each recorded group is released before the list is cleared and base.ClearData runs, so
        /// each solve starts with no groups left from this component.
        /// </summary>
        public override void ClearData()
        {
            foreach (int id in mExistData)
                valroLixUtil.releaseCaseGroup(id);
            mExistData.Clear();
            base.ClearData();
        }
    }
}
