/*
 * Builds a buckling-factor result query from the load cases or combinations fed into it and passes
 * the query downstream. It reads each incoming case as an IGH_ComboCandidate and keeps only its
 * ID. The IDs go to valroLixUtil.createResultBucklingFactor, and the returned extract is wrapped
 * in GH_ResultsExtract as the single output. Because the input is grafted, every incoming item
 * sits on its own branch, so one query is produced per case.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure;
using System;
using System.Collections.Generic;
using System.Windows.Forms;


namespace ZenviNia.GH.Structure
{
    public class ggQueryBucklingFactor : GH_Component
    {
        public ggQueryBucklingFactor()
            : base(valroLix.mPref + "QueryBucklingFactor", "ggQueryBucklingFactor",
            "Query Buckling Factor", valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Load Case or Combination", "C", "Load Case or Combination", GH_ParamAccess.list);
            // Grafting puts each input item on a branch of its own, so with list access each solve
            // receives a list of one case and emits one query for it.
            pManager[0].DataMapping = GH_DataMapping.Graft;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        { 
            pManager.AddGenericParameter("Result Query", "Q", "Result Query", GH_ParamAccess.item); 
        }


        protected override void SolveInstance(IGH_DataAccess DA)
        {
            var loadCases = new List<IGH_ComboCandidate>();
            // GetDataList returns false when the input holds no data, and in that case nothing is
            // written to the output.
            if (DA.GetDataList(0, loadCases))
            {
                List<int> ids = new List<int>(loadCases.Count);
                for(int i =  0; i < loadCases.Count; i++)
                {
                    IGH_ComboCandidate load = loadCases[i];
                    // Null entries are skipped; if every entry is null, the query is still built,
                    // with an empty ID list.
                    if (load != null)
                        ids.Add(load.ID);
                }
                var bckl = valroLixUtil.createResultBucklingFactor(ids);
                DA.SetData(0, new GH_ResultsExtract( bckl));
            }
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        { return base.Write(writer); }
        /// <summary>
        /// Saved Grasshopper documents find this component by its GUID, so the value must not
        /// change.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{C83E897A-1821-4473-B232-07CB75D258C6}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.NodeAttribute; } }
    }
}
