/*
 * Builds a modal-frequency result query for a single load case or combination. It reads one
 * IGH_ComboCandidate, passes its ID to valroLixUtil.createResultModalFreq, and outputs the
 * returned extract wrapped in GH_ResultsExtract. If no item arrives, the output is left empty.
 */
using Grasshopper.Kernel;
using ZenviNia.Structure;
using Grasshopper.Kernel.Types;
using System;


namespace ZenviNia.GH.Structure
{
    public class ggQueryModalFreq : GH_Component
    {
        public ggQueryModalFreq()
            : base(valroLix.mPref + "QueryModalFrequencies", "ggQMF",
            "Query Modal Frequencies", valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Load Case or Combination", "C", "Load Case or Combination for Modal Frequency Extraction", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Result Query", "Q", "Result Query", GH_ParamAccess.item);
        }


        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_ComboCandidate obj = null;
            // With item access, the solve runs once for each incoming item, and GetData returns
            // false when nothing is connected.
            if (DA.GetData(0, ref obj))
            {
                // Only the candidate's ID reaches the query, so two candidates with the same ID
                // give equal queries.
                ZenviNia.Structure.Results.ResultsExtractModalFreq r = valroLixUtil.createResultModalFreq(obj.ID);
                DA.SetData(0, new GH_ResultsExtract(r));
            }
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        { return base.Write(writer); }
        public override Guid ComponentGuid { get { return new Guid("{2C1EAC81-9253-48AA-ADB2-4FD7987B1E16}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.BeamAttribute; } }
    }
}
