/*
 * Builds a SpaceGass dynamic frequency analysis task from ten single-value inputs and has no load
 * case input. The component is hidden from the toolbar. SolveInstance reads each input by its
 * registration index and fills a new SGSolverOptions with solver type, optimisation method and
 * drilling stiffness. It then passes the search limits, mode count, stabilise flag and those
 * options to SGAnalysisTaskDynamicFrequency, using a filter built with no case list. The task goes
 * out on the single output wrapped in a GH_SolverTask.
 */
using System;
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using static ZenviNia.Structure.SpaceGass.SGAnalysisTask;
using ZenviNia.Structure.SpaceGass;

namespace ZenviNia.GH.Structure
{
    public class drariVoFrequencyAnalysisOptionsSS_OBSOLETE : GH_Component
    {
        /// <summary>
        /// The nickname ggFAO is also used by the other two frequency components in this namespace,
        /// so on the canvas these components are told apart by name and GUID.
        /// </summary>
        public drariVoFrequencyAnalysisOptionsSS_OBSOLETE()
          : base(valroLix.mPref + "DynamicFreqAnalysisOptions", "ggFAO", "Space Gass Frequency Analysis Options. To be used when performing Dynamic Frequency analysis",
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
            // Enum.GetNames supplies the labels for the description and the input's value list.
            // SolveInstance casts the chosen integer to SGSOLVERTYPE as is.
            string[] sSolverType = Enum.GetNames(typeof(SGAnalysisTask.SGANALYSISTYPEOLD));
            pManager.AddIntegerParameter("Solver Type", "S", "SpaceGass Solver Type" + valroLixBasic.summarizeEnum(sSolverType), GH_ParamAccess.item, 0);
            // pManager[0] is the input added just above, so this index has to follow its
            // registration position.
            valroLixBasic.setIntParameterWithEnum(pManager[0] as Param_Integer, sSolverType);

            string[] sMethod = Enum.GetNames(typeof(SGSolverOptions.SGSOLVEROPTIMIZATIONMETHOD));
            pManager.AddIntegerParameter("Optimization Method", "S", "Solver Optimization Mehtod" + valroLixBasic.summarizeEnum(sMethod), GH_ParamAccess.item, 0);
            // Index 1 is the optimisation method, whose integer SolveInstance casts straight to
            // SGSOLVEROPTIMIZATIONMETHOD.
            valroLixBasic.setIntParameterWithEnum(pManager[1] as Param_Integer, sMethod);

            // Inputs 2 to 9 are read back by exactly these positions in SolveInstance. The
            // defaults given here are what GetData yields when nothing is wired.
            pManager.AddNumberParameter("Tolerance", "T", "The accuracy to which the buckling load factors will be calculated. For example, a tolerance of 0.01 means that the load factors will be within +/- 0.01 of the exact value.", GH_ParamAccess.item, 0.01);
            pManager.AddNumberParameter("Frequency Upper", "U", "The upper limit above which the dynamic frequency analysis will no longer search for natural frequencies.", GH_ParamAccess.item, 1000);
            pManager.AddNumberParameter("Frequency Lower", "L", "The lower limit below which the dynamic frequency analysis will not search for natural frequencies..", GH_ParamAccess.item, 0.001);
            pManager.AddNumberParameter("Frequency Shift", "S", "The dynamic frequency analysis normally calculates natural frequencies starting from 0Hz and working upwards, however if a frequency shift is specified then the frequencies below the frequency shift value are skipped", GH_ParamAccess.item, 0);
            pManager.AddIntegerParameter("No. of Modes", "N", "The number of modes that are required.", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Plate Drilling Stiffnss", "P", "The rotational stiffness of a plate element about its normal (local z) axis is commonly known as its drilling stiffness. Nmm/rad", GH_ParamAccess.item, 1.0);
            pManager.AddBooleanParameter("Stabilize Nodes", "S", "Stabilize Unrestrained Nodes. Nodes that are free to rotate or translate in one or more directions without resistance from interconnecting members, restraints or constraints can be automatically restrained during the analysis so that instabilities don’t occur.", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Extra Iterations", "E", "The buckling analysis is complete when the buckling load factor has reached the desired accuracy (as specified by the tolerance), however it is possible that at this point the buckling mode shapes are not totally accurate. Mode shape accuracy can be achieved by turning on the Extra iterations for mode shape accuracy option", GH_ParamAccess.item, false);
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Analysis Opts", "O", "Space Gass Modal Analysis Opttions", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // These starting values only remain if a read fails. For example, j starts at 1, but
            // the input's default of 0 replaces it on a successful read.
            int i = 0, j = 1;
            int iNoModes = 1;
            bool bExtraIts = false, bStabilizeNodes = false;
            double dTol = 0.01, dUpper = 1000, dTolLower = 0.01, dShift = 0, dDrillingStiff = 1;
            // A new options object is made on every solve and passed to the task below.
            SGSolverOptions so = new SGSolverOptions();
            DA.GetData(0, ref i);
            so.mSolverType = (SGSolverOptions.SGSOLVERTYPE)i;
            DA.GetData(1, ref j);
            so.mOptimisationMethod = (SGSolverOptions.SGSOLVEROPTIMIZATIONMETHOD)j;
            DA.GetData(2, ref dTol);
            DA.GetData(3, ref dUpper);
            DA.GetData(4, ref dTolLower);
            DA.GetData(5, ref dShift);
            DA.GetData(6, ref iNoModes);
            DA.GetData(7, ref dDrillingStiff);
            DA.GetData(8, ref bStabilizeNodes);
            DA.GetData(9, ref bExtraIts);
            // Writing the stiffness after all the reads works because nothing reads so until the
            // constructor on the next line.
            so.mPlateDrillingStiffFactor = dDrillingStiff;
            // The filter is built with no arguments because this component has no case input.
            // Tolerance, upper limit, lower limit and shift are doubles passed by position, so
            // swapping them still compiles.
            SGAnalysisTask task = new SGAnalysisTaskDynamicFrequency(new SGTaskFilter(), dTol, dUpper, dTolLower, dShift, iNoModes, bStabilizeNodes, so);
            DA.SetData(0, new GH_SolverTask(task));
        }
        /// <summary>
        /// Saved definitions find this component by this GUID, so it has to stay the same.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{6CFCA582-4D49-4550-BED6-17390C3AF05A}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.props; } }
    }
}
