/*
 * Builds either a linear or a non-linear SpaceGass static analysis task from seven integer and
 * number inputs and outputs it as a GH_SolverTask. The legacy analysis type on input 0 decides the
 * task class and, for non-linear types, maps to a combination of solver theory, stiffness matrix
 * and loading method. A single signed integer on input 3 encodes both the tension/compression mode
 * and its iteration count. The task filter is always built with a null list, and the solver
 * options are assembled locally from inputs 1 and 2.
 */
using System ;

using GH_IO.Serialization ;
using Grasshopper.Kernel ;
using Grasshopper.Kernel.Data ;
using Grasshopper.Kernel.Types ;
using Grasshopper.Kernel.Parameters ;
using ZenviNia.Structure.SpaceGass ;
using Rhino.Geometry ;
namespace ZenviNia.GH.Structure
{ 
    /// <summary>
    /// Component drariVoStaticAnalysisOptionsSS_OBSOLETE. Inherits from GH_Component
    /// </summary>
    public class drariVoStaticAnalysisOptionsSS_OBSOLETE : GH_Component
    {
        // Constructor
        /// <summary>
        /// Initializes a new instance of the drariVoStaticAnalysisOptionsSS_OBSOLETE class. The class constructor is always empty
        /// </summary>
        public drariVoStaticAnalysisOptionsSS_OBSOLETE()
            : base(valroLix.mPref + "StaticAnalysisTask", "ggSGAO", "Space Gass Solver/Analysis Tasks and Options to be used for performing solver analysis. Choose from Linear or Non-Linear Analysis and Defined Options", valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        {
        }

        /// <summary>
        /// Hidden exposure keeps the component off the toolbar while saved definitions can still
        /// load it by GUID.
        /// </summary>
        public override GH_Exposure Exposure
        {
            get
            {
                return GH_Exposure.hidden;
            }
        }

        /// <summary>
        /// Register input parameters - Where the Data access tasks for the flow are created
        /// </summary>
        /// <param name="pManager">Method takes input "Parameter" holder</param>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Index 0
            var names = Enum.GetNames(typeof(SGAnalysisTask.SGANALYSISTYPEOLD));
            // Uses the legacy SGANALYSISTYPEOLD enum; the chosen integer selects both the task
            // class and the non-linear settings in SolveInstance.
            pManager.AddIntegerParameter("Analysis Type", "T", "Analysis Type" + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, 0);
            // Index 0 must match the registration order above.
            valroLixBasic.setIntParameterWithEnum(pManager[0] as Param_Integer, names);

            // Index 1
            names = Enum.GetNames(typeof(SGSolverOptions.SGSOLVERTYPE));
            // Cast to SGSOLVERTYPE in SolveInstance and stored on the locally built solver
            // options.
            pManager.AddIntegerParameter("Solver Type", "S", "SpaceGass Solver Type" + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, 0);
            valroLixBasic.setIntParameterWithEnum(pManager[1] as Param_Integer, names);

            // Index 2
            names = Enum.GetNames(typeof(SGSolverOptions.SGSOLVEROPTIMIZATIONMETHOD));
            // Cast to SGSOLVEROPTIMIZATIONMETHOD in SolveInstance.
            pManager.AddIntegerParameter("Optimization Method", "S", "Solver Optimization Mehtod" + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, 0);
            valroLixBasic.setIntParameterWithEnum(pManager[2] as Param_Integer, names);

            // Index 3
            pManager.AddIntegerParameter("TC Effects", "TC", "The tension/compression-only effects activation in a static analysis,0=Activated, -1=Deactivated, Postive Value n is Integer to defined No reversal after n iterations", GH_ParamAccess.item, 0);

            // Index 4
            pManager.AddIntegerParameter("Load Steps", "S", "Number of load steps in a Non-Linear static analysis", GH_ParamAccess.item, 10);

            // Index 5
            pManager.AddIntegerParameter("Step Interations", "I", "Maximum number of iterations per load step in a Non-Linear static analysis", GH_ParamAccess.item, 10);

            // Index 6
            pManager.AddNumberParameter("Convergence", "C", "Convergence accuracy in a non-linear static analysis, Provide a Number between 0-1", GH_ParamAccess.item, 0.999);
        }

        /// <summary>
        /// Register output parameters - Where the Data access tasks for the flow are created
        /// All output parameters added using pManager.AddGeometryParameter etc
        /// </summary>
        /// <param name="pManager">Method takes output "Parameter" holder</param>    
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            // Index 0
            pManager.AddGenericParameter("Analysis Opts", "O", "Space Gass Static Analysis Opttions", GH_ParamAccess.item);
        }

        /// <summary>
        /// Reads the inputs and outputs the static analysis task
        /// </summary>
        /// <param name="DA">Injected code that handles all the input and output streams</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            //////////Inputs//////////////
            // Input Index 0
            int iat = 0;
            // An unchecked cast, so a value outside the enum members is not LINEAR and falls
            // through to the non-linear branch with its default settings.
            DA.GetData(0, ref iat);
            var analysisType = (SGAnalysisTask.SGANALYSISTYPEOLD)iat;

            // Input Index 1
            SGSolverOptions _options = new SGSolverOptions();
            int ist = 0;
            DA.GetData(1, ref ist);
            // The solver type is written straight onto the options object that is later passed to
            // either task class.
            _options.mSolverType = (SGSolverOptions.SGSOLVERTYPE)ist;

            // Input Index 2
            int ims = 0;
            DA.GetData(2, ref ims);
            // Same unchecked cast for the optimisation method.
            _options.mOptimisationMethod = (SGSolverOptions.SGSOLVEROPTIMIZATIONMETHOD)ims;

            // Input Index 3
            int tc = 0;
            // The sign of tc picks the mode: negative deactivates tension/compression effects,
            // zero activates them, and positive selects RevOpt and reuses the value as the
            // iteration count. For example, tc = 4 gives RevOpt with intensioncomp = 4, while tc =
            // -2 gives DEACTIVATED with intensioncomp left at 1.
            DA.GetData(3, ref tc);
            SGAnalysisTask.SGTENSIONCOMPEFFECTS tceffects;
            // Stays 1 unless tc is positive.
            int intensioncomp = 1;
            if (tc < 0)
                tceffects = SGAnalysisTask.SGTENSIONCOMPEFFECTS.DEACTIVATED;
            else if (tc > 0)
            {
                tceffects = SGAnalysisTask.SGTENSIONCOMPEFFECTS.RevOpt;
                intensioncomp = tc;
            }
            else
                tceffects = SGAnalysisTask.SGTENSIONCOMPEFFECTS.ACTIVATED;

            // Input Index 4
            int iloadStep = 1;
            // The fallback applies only if input 4 yields nothing; the registered default of 10
            // normally arrives first.
            DA.GetData(4, ref iloadStep);

            // Input Index 5
            int iit = 10;
            // Also passed to the linear task, as its fourth constructor argument.
            DA.GetData(5, ref iit);

            // Input Index 6
            double conv = 0.999;
            // The convergence value is used only when a non-linear task is built.
            DA.GetData(6, ref conv);

            //////////////////Output//////////////////
            SGAnalysisTask task;

            // Linear tasks take no load step count or convergence value; they receive the filter,
            // tension/compression settings, iit and the options.
            if (analysisType == SGAnalysisTask.SGANALYSISTYPEOLD.LINEAR)
                task = new SGAnalysisTaskStaticLinear(new SGTaskFilter(null), tceffects, intensioncomp, iit, _options);
            else
            {
                // These defaults apply to any non-linear type not matched below: Newton-Raphson
                // with a tangent-tangent matrix and incremental loading.
                SGAnalysisTaskStaticNonLinear.SGNONLINEARSOLVERTHEORY theory = SGAnalysisTaskStaticNonLinear.SGNONLINEARSOLVERTHEORY.NEWTONRAPHSON;
                SGAnalysisTaskStaticNonLinear.SGMATRIX mat = SGAnalysisTaskStaticNonLinear.SGMATRIX.TANGENTTANGENT;
                SGAnalysisTaskStaticNonLinear.SGLOADING load = SGAnalysisTaskStaticNonLinear.SGLOADING.INCREMENTAL;
                // Every branch sets all three values explicitly, so supporting a new legacy type
                // means adding a branch here. For example, NL_TAN_MODIFIED_TANGENTL yields
                // modified Newton-Raphson with an initial tangent matrix and load case combination
                // loading.
                if (analysisType == SGAnalysisTask.SGANALYSISTYPEOLD.NL_TAN_INITIAL)
                {
                    theory = SGAnalysisTaskStaticNonLinear.SGNONLINEARSOLVERTHEORY.NEWTONRAPHSON;
                    mat = SGAnalysisTaskStaticNonLinear.SGMATRIX.TANGENTINITIAL;
                    load = SGAnalysisTaskStaticNonLinear.SGLOADING.INCREMENTAL;
                }
                else if (analysisType == SGAnalysisTask.SGANALYSISTYPEOLD.NL_TANL_TANGENTL)
                {
                    theory = SGAnalysisTaskStaticNonLinear.SGNONLINEARSOLVERTHEORY.NEWTONRAPHSON;
                    mat = SGAnalysisTaskStaticNonLinear.SGMATRIX.TANGENTINITIAL;
                    load = SGAnalysisTaskStaticNonLinear.SGLOADING.LOADCASECOMBINATION;
                }
                else if (analysisType == SGAnalysisTask.SGANALYSISTYPEOLD.NL_TAN_MODIFIED)
                {
                    theory = SGAnalysisTaskStaticNonLinear.SGNONLINEARSOLVERTHEORY.MODIFIEDNEWTONRAPHSON;
                    mat = SGAnalysisTaskStaticNonLinear.SGMATRIX.TANGENTINITIAL;
                    load = SGAnalysisTaskStaticNonLinear.SGLOADING.INCREMENTAL;
                }
                else if (analysisType == SGAnalysisTask.SGANALYSISTYPEOLD.NL_TAN_MODIFIED_TANGENTL)
                {
                    theory = SGAnalysisTaskStaticNonLinear.SGNONLINEARSOLVERTHEORY.MODIFIEDNEWTONRAPHSON;
                    mat = SGAnalysisTaskStaticNonLinear.SGMATRIX.TANGENTINITIAL;
                    load = SGAnalysisTaskStaticNonLinear.SGLOADING.LOADCASECOMBINATION;
                }
                else if (analysisType == SGAnalysisTask.SGANALYSISTYPEOLD.NL_TAN_MODIFIED_TANGENT_TANGENTL)
                {
                    theory = SGAnalysisTaskStaticNonLinear.SGNONLINEARSOLVERTHEORY.MODIFIEDNEWTONRAPHSON;
                    mat = SGAnalysisTaskStaticNonLinear.SGMATRIX.TANGENTTANGENT;
                    load = SGAnalysisTaskStaticNonLinear.SGLOADING.LOADCASECOMBINATION;
                }
                else if (analysisType == SGAnalysisTask.SGANALYSISTYPEOLD.NL_BFGS)
                {
                    theory = SGAnalysisTaskStaticNonLinear.SGNONLINEARSOLVERTHEORY.BFGS;
                    mat = SGAnalysisTaskStaticNonLinear.SGMATRIX.TANGENTINITIAL;
                    load = SGAnalysisTaskStaticNonLinear.SGLOADING.INCREMENTAL;
                }
                else if (analysisType == SGAnalysisTask.SGANALYSISTYPEOLD.NL_BFGS_TANGENTL)
                {
                    theory = SGAnalysisTaskStaticNonLinear.SGNONLINEARSOLVERTHEORY.BFGS;
                    mat = SGAnalysisTaskStaticNonLinear.SGMATRIX.TANGENTINITIAL;
                    load = SGAnalysisTaskStaticNonLinear.SGLOADING.LOADCASECOMBINATION;
                }
                else if (analysisType == SGAnalysisTask.SGANALYSISTYPEOLD.NL_BFGS_TANGENT_TANGENTL)
                {
                    theory = SGAnalysisTaskStaticNonLinear.SGNONLINEARSOLVERTHEORY.BFGS;
                    mat = SGAnalysisTaskStaticNonLinear.SGMATRIX.TANGENTTANGENT;
                    load = SGAnalysisTaskStaticNonLinear.SGLOADING.LOADCASECOMBINATION;
                }
                // Non-linear tasks always use constant load increments, with iloadStep steps, iit
                // iterations per step as the input describes, and conv as the convergence value.
                task = new SGAnalysisTaskStaticNonLinear(new SGTaskFilter(null), tceffects, intensioncomp
                   , SGAnalysisTaskStaticNonLinear.SGNONLINEARSTEPMETHOD.CONSTANTINCREMENT, iloadStep, iit, theory, mat, load, conv, _options);
                // Only non-linear tasks record the legacy analysis type; the linear branch does
                // not set mAnalysisTypeOLD.
                task.mAnalysisTypeOLD = analysisType;
            }
            // Either task class is wrapped the same way, so downstream components receive a single
            // output type.
            DA.SetData(0, new GH_SolverTask(task));
        }

        public override Guid ComponentGuid
        {
            // Grasshopper matches saved definitions to this component by this identifier, so it
            // must not change.
            get { return new Guid("{0A8ACAC6-DD90-4BDA-85A8-4E9D7D0C4604}"); }
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                // Shares the props icon with the buckling components.
                return ZenviNia.Properties.Resources.props;
            }
        }
    }
}
