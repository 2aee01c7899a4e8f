/*
 * Builds a SpaceGass dynamic frequency analysis task and assembles the solver options from its own
 * inputs instead of taking an options object. The component is hidden from the toolbar. It
 * registers eleven inputs in order and reads them back by the same indices: an optional case list,
 * two enum-backed integers, four search values, a mode count, drilling stiffness and two flags.
 * Solver type, optimisation method and drilling stiffness go into a new SGSolverOptions, and the
 * cases become an SGTaskFilter. Both are passed to SGAnalysisTaskDynamicFrequency, and the result
 * is wrapped as a GH_SolverTask on the single output.
 */
using System;
using System.Collections.Generic;
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;

using ZenviNia.Structure.SpaceGass;
using static ZenviNia.Structure.SpaceGass.SGAnalysisTaskDynamicFrequency;

namespace ZenviNia.GH.Structure
{
    public class drariVoAnalysisTaskFrequencySS2_OBSOLETE : GH_Component
    {
        /// <summary>
        /// Uses the same name, nickname and description as drariVoAnalysisTaskFrequency; only
        /// ComponentGuid and Exposure tell the two apart.
        /// </summary>
        public drariVoAnalysisTaskFrequencySS2_OBSOLETE()
          : base(valroLix.mPref + "AnalysisTaskDynamicFreq", "ggFAO", "Space Gass Frequency Analysis Task and Options. To be used when performing Dynamic Frequency analysis",
                valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        { }
        public override GH_Exposure Exposure
        {
            // Hidden keeps the component off the toolbar, while saved definitions that contain it
            // still load through ComponentGuid.
            get { return GH_Exposure.hidden; }
        }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Load Cases and Combos", "C", "Load Case List. All Load Cases by default", GH_ParamAccess.list);
            string[] sSolverType = Enum.GetNames(typeof(SGAnalysisTask.SGANALYSISTYPEOLD));
            pManager.AddIntegerParameter("Solver Type", "S", "SpaceGass Solver Type" + valroLixBasic.summarizeEnum(sSolverType), GH_ParamAccess.item, 0);
            // pManager[1] is the integer just added; it sits after the case list at index 0.
            valroLixBasic.setIntParameterWithEnum(pManager[1] as Param_Integer, sSolverType);

            string[] sMethod = Enum.GetNames(typeof(SGSolverOptions.SGSOLVEROPTIMIZATIONMETHOD));
            pManager.AddIntegerParameter("Optimization Method", "S", "Solver Optimization Mehtod" + valroLixBasic.summarizeEnum(sMethod), GH_ParamAccess.item, 0);
            // Index 2 is the optimisation method, which SolveInstance casts straight to
            // SGSOLVEROPTIMIZATIONMETHOD, so the chosen number is taken as the enum's underlying
            // value.
            valroLixBasic.setIntParameterWithEnum(pManager[2] as Param_Integer, sMethod);

            pManager.AddNumberParameter("Tolerance", "T", "The accuracy to which the buckling load factors will be calculated. For example, a tolerance of 0.01 means that the load factors will be within +/- 0.01 of the exact value.", GH_ParamAccess.item, 0.01);
            pManager.AddNumberParameter("Frequency Upper", "U", "The upper limit above which the dynamic frequency analysis will no longer search for natural frequencies.", GH_ParamAccess.item, 1000);
            pManager.AddNumberParameter("Frequency Lower", "L", "The lower limit below which the dynamic frequency analysis will not search for natural frequencies..", GH_ParamAccess.item, 0.001);
            pManager.AddNumberParameter("Frequency Shift", "S", "The dynamic frequency analysis normally calculates natural frequencies starting from 0Hz and working upwards, however if a frequency shift is specified then the frequencies below the frequency shift value are skipped", GH_ParamAccess.item, 0);
            pManager.AddIntegerParameter("No. of Modes", "N", "The number of modes that are required.", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Plate Drilling Stiffnss", "P", "The rotational stiffness of a plate element about its normal (local z) axis is commonly known as its drilling stiffness. Nmm/rad", GH_ParamAccess.item, 1.0);
            pManager.AddBooleanParameter("Stabilize Nodes", "S", "Stabilize Unrestrained Nodes. Nodes that are free to rotate or translate in one or more directions without resistance from interconnecting members, restraints or constraints can be automatically restrained during the analysis so that instabilities don’t occur.", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Extra Iterations", "E", "The buckling analysis is complete when the buckling load factor has reached the desired accuracy (as specified by the tolerance), however it is possible that at this point the buckling mode shapes are not totally accurate. Mode shape accuracy can be achieved by turning on the Extra iterations for mode shape accuracy option", GH_ParamAccess.item, false);
            // Only the case list may be left unconnected; every other input carries a default.
            pManager[0].Optional = true;
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Analysis Task", "O", "Space Gass Modal Analysis Opttions", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // These starting values only remain if a read fails. For example, j starts at 1, but
            // the input's default of 0 replaces it on a successful read.
            int i = 0, j = 1;
            int iNoModes = 1;
            bool bExtraIts = false, bStabilizeNodes = false;
            double dTol = 0.01, dUpper = 1000, dTolLower = 0.01, dShift = 0, dDrillingStiff = 1;
            // Stays null when input 0 has no data, and in that case null is what SGTaskFilter
            // receives.
            List<int> iCases = null;
            List<IGH_ComboCandidate> cases = new List<IGH_ComboCandidate>();
            // Each candidate contributes its ID in input order. For example, wired cases with IDs
            // 3 and 7 give [3, 7].
            if (DA.GetDataList(0, cases))
                iCases = cases.ConvertAll(x => x.ID);
            // A new options object is made on every solve. It collects the solver type, method and
            // drilling stiffness before being passed to the task.
            SGSolverOptions so = new SGSolverOptions();
            DA.GetData(1, ref i);
            so.mSolverType = (SGSolverOptions.SGSOLVERTYPE)i;
            DA.GetData(2, ref j);
            so.mOptimisationMethod = (SGSolverOptions.SGSOLVEROPTIMIZATIONMETHOD)j;
            DA.GetData(3, ref dTol);
            DA.GetData(4, ref dUpper);
            DA.GetData(5, ref dTolLower);
            DA.GetData(6, ref dShift);
            DA.GetData(7, ref iNoModes);
            DA.GetData(8, ref dDrillingStiff);
            // Drilling stiffness is the only plain value stored on the options object; the other
            // numbers go to the task constructor.
            so.mPlateDrillingStiffFactor = dDrillingStiff;
            DA.GetData(9, ref bStabilizeNodes);
            DA.GetData(10, ref bExtraIts);
            // Tolerance, upper limit, lower limit and shift are doubles passed by position, so
            // swapping them still compiles.
            SGAnalysisTask task = new SGAnalysisTaskDynamicFrequency(new SGTaskFilter(iCases), dTol, dUpper, dTolLower, dShift, iNoModes, bStabilizeNodes, so);
            DA.SetData(0, new GH_SolverTask(task));
        }
        /// <summary>
        /// Saved definitions find this component by this GUID, so it has to stay the same.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{F06202D0-7BCE-45D8-A066-8F24EFC45CAC}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.props; } }
    }
}
