/*
 * Builds a SpaceGass dynamic frequency analysis task and shows it in the secondary toolbar group.
 * Its inputs are an optional list of load cases, search limits, a mode count, a stabilise flag and
 * a solver options object built elsewhere. SolveInstance reads the inputs by their registration
 * positions and turns any wired case candidates into integer IDs for an SGTaskFilter. It unwraps
 * the options and passes everything to SGAnalysisTaskDynamicFrequency. The task goes out wrapped
 * in a GH_SolverTask, which is the form the spectral component reads on its first input.
 */
using System;
using System.Collections.Generic;
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;

using ZenviNia.Structure.SpaceGass;

namespace ZenviNia.GH.Structure
{
    public class drariVoAnalysisTaskFrequency : GH_Component
    {
        public drariVoAnalysisTaskFrequency()
          : base(valroLix.mPref + "AnalysisTaskDynamicFreq", "ggFAO", "Space Gass Frequency Analysis Task and Options. To be used when performing Dynamic Frequency analysis",
                valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        { }
        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.secondary; }
        }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Load Cases and Combos", "C", "Load Case List. All Load Cases by default", GH_ParamAccess.list);

            pManager.AddNumberParameter("Tolerance", "T", "The accuracy to which the buckling load factors will be calculated. For example, a tolerance of 0.01 means that the load factors will be within +/- 0.01 of the exact value.", GH_ParamAccess.item, 0.01);
            pManager.AddNumberParameter("Frequency Upper", "U", "The upper limit above which the dynamic frequency analysis will no longer search for natural frequencies.", GH_ParamAccess.item, 1000);
            pManager.AddNumberParameter("Frequency Lower", "L", "The lower limit below which the dynamic frequency analysis will not search for natural frequencies..", GH_ParamAccess.item, 0.001);
            pManager.AddNumberParameter("Frequency Shift", "S", "The dynamic frequency analysis normally calculates natural frequencies starting from 0Hz and working upwards, however if a frequency shift is specified then the frequencies below the frequency shift value are skipped", GH_ParamAccess.item, 0);
            pManager.AddIntegerParameter("No. of Modes", "N", "The number of modes that are required.", GH_ParamAccess.item, 1);
            pManager.AddBooleanParameter("Stabilize Nodes", "S", "Stabilize Unrestrained Nodes. Nodes that are free to rotate or translate in one or more directions without resistance from interconnecting members, restraints or constraints can be automatically restrained during the analysis so that instabilities don’t occur.", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Extra Iterations", "E", "The buckling analysis is complete when the buckling load factor has reached the desired accuracy (as specified by the tolerance), however it is possible that at this point the buckling mode shapes are not totally accurate. Mode shape accuracy can be achieved by turning on the Extra iterations for mode shape accuracy option", GH_ParamAccess.item, false);
            pManager.AddGenericParameter("Solver Options", "O", "General SpaceGass Solver Options", GH_ParamAccess.item);

            // Only the case list (index 0) and the solver options (index 8) may be left
            // unconnected, and SolveInstance has a fallback for each.
            pManager[0].Optional = pManager[8].Optional = true;
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Analysis Task", "T", "Space Gass Modal Analysis Task", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            int iNoModes = 1;
            bool bExtraIts = false, bStabilizeNodes = false;
            double dTol = 0.01, dUpper = 1000, dTolLower = 0.01, dShift = 0;
            // Stays null when input 0 has no data, and in that case null is what SGTaskFilter
            // receives.
            List<int> iCases = null;
            List<IGH_ComboCandidate> cases = new List<IGH_ComboCandidate>();
            // Each candidate contributes its ID in input order. For example, three wired cases
            // with IDs 1, 2 and 5 give the list [1, 2, 5].
            if (DA.GetDataList(0, cases))
                iCases = cases.ConvertAll(x => x.ID);
            DA.GetData(1, ref dTol);
            DA.GetData(2, ref dUpper);
            DA.GetData(3, ref dTolLower);
            DA.GetData(4, ref dShift);
            DA.GetData(5, ref iNoModes);
            DA.GetData(6, ref bStabilizeNodes);
            DA.GetData(7, ref bExtraIts);
            // If input 8 has no data, GetData returns false and gho remains this freshly made
            // wrapper, whose Value is then passed on as is.
            GH_SolverOptions gho = new GH_SolverOptions();
            DA.GetData(8, ref gho);
            // Tolerance, upper limit, lower limit and shift are doubles passed by position, so
            // reordering them here compiles without error.
            SGAnalysisTask task = new SGAnalysisTaskDynamicFrequency(new SGTaskFilter(iCases), dTol, dUpper, dTolLower, dShift, iNoModes, bStabilizeNodes, gho.Value);
            DA.SetData(0, new GH_SolverTask(task));
        }


        /// <summary>
        /// Saved definitions find this component by this GUID, so it has to stay the same.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{D4B9C43E-DBC1-41C5-93D1-493D1BD910A8}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.props; } }
    }
}
