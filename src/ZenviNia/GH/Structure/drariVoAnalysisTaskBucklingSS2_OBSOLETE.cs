/*
 * Builds a SpaceGass buckling analysis task from eleven inputs, assembling the solver options
 * itself from solver type, optimisation method and plate drilling stiffness rather than taking
 * them from a separate input. It shares its name, nickname and category with the buckling task
 * component above but has its own GUID and hidden exposure, so it stays off the toolbar while
 * definitions that already contain it can still load. SolveInstance reads inputs by the index
 * order set in RegisterInputParams. It fixes the tension/compression effect at ACTIVATED and the
 * eigen theory at INVERSEVECTOR.
 */
using System ;
using System.Collections.Generic ;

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
    /// Component drariVoAnalysisTaskBucklingSS2_OBSOLETE. Inherits from GH_Component
    /// </summary>
    public class drariVoAnalysisTaskBucklingSS2_OBSOLETE : GH_Component
    {
        // Constructor
        /// <summary>
        /// Initializes a new instance of the drariVoAnalysisTaskBucklingSS2_OBSOLETE class. The class constructor is always empty
        /// </summary>
        public drariVoAnalysisTaskBucklingSS2_OBSOLETE()
            : base(valroLix.mPref + "AnalysisTaskBuckling", "ggBATask", "Space Gass Buckling Analysis Task and Options. To be used when performing Buckling analysis", valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        {
        }

        /// <summary>
        /// Hidden keeps the component out of the toolbar and search while Grasshopper can still
        /// instantiate it from saved files by its GUID.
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
            pManager.AddGenericParameter("Load Cases and Combos", "C", "Load Case List. All Load Cases by default", GH_ParamAccess.list);

            // Index 1
            var names = Enum.GetNames(typeof(SGSolverOptions.SGSOLVERTYPE));
            // Integer input later cast directly to SGSOLVERTYPE; the names listed in the
            // description come from the same Enum.GetNames call.
            pManager.AddIntegerParameter("Solver Type", "S", "SpaceGass Solver Type" + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, 0);
            // Index 1 must match the registration order above.
            valroLixBasic.setIntParameterWithEnum(pManager[1] as Param_Integer, names);

            // Index 2
            names = Enum.GetNames(typeof(SGSolverOptions.SGSOLVEROPTIMIZATIONMETHOD));
            // Integer input later cast to SGSOLVEROPTIMIZATIONMETHOD.
            pManager.AddIntegerParameter("Optimization Method", "S", "Solver Optimization Mehtod" + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, 0);
            // Index 2 must match the registration order above.
            valroLixBasic.setIntParameterWithEnum(pManager[2] as Param_Integer, names);

            // Index 3
            pManager.AddBooleanParameter("Non-Linear Axial Force", "A", " The buckling analysis module performs its own static analysis first to determine the axial force distribution and you can nominate either linear or non-linear for this initial static analysis phase", GH_ParamAccess.item, false);

            // Index 4
            pManager.AddNumberParameter("Tolerance", "T", "The accuracy to which the buckling load factors will be calculated. For example, a tolerance of 0.01 means that the load factors will be within +/- 0.01 of the exact value.", GH_ParamAccess.item, 0.01);

            // Index 5
            pManager.AddNumberParameter("Load Factor Upper", "T", "The upper limit above which the buckling analysis will no longer search for buckling load factors", GH_ParamAccess.item, 1000);

            // Index 6
            pManager.AddNumberParameter("Load Factor Lower", "T", "The lower limit below which the buckling analysis will not search for buckling load factors.", GH_ParamAccess.item, 0.001);

            // Index 7
            pManager.AddIntegerParameter("No. Buckling Modes", "N", "The number of buckling modes that are required.", GH_ParamAccess.item, 1);

            // Index 8
            pManager.AddNumberParameter("Plate Drilling Stiffnss", "P", "The rotational stiffness of a plate element about its normal (local z) axis is commonly known as its drilling stiffness. Nmm/rad", GH_ParamAccess.item, 1);

            // Index 9
            pManager.AddBooleanParameter("Stabilize Nodes", "S", "Stabilize Unrestrained Nodes. Nodes that are free to rotate or translate in one or more directions without resistance from interconnecting members, restraints or constraints can be automatically restrained during the analysis so that instabilities don’t occur.", GH_ParamAccess.item, false);

            // Index 10
            pManager.AddBooleanParameter("Extra Iterations", "E", "The buckling analysis is complete when the buckling load factor has reached the desired accuracy (as specified by the tolerance), however it is possible that at this point the buckling mode shapes are not totally accurate. Mode shape accuracy can be achieved by turning on the Extra iterations for mode shape accuracy option", GH_ParamAccess.item, false);

            // Only the load case list is optional; left unconnected, it leads SolveInstance to
            // give the task filter a null list.
            pManager[0].Optional = true;
        }

        /// <summary>
        /// Register output parameters - Where the Data access tasks for the flow are created
        /// All output parameters added using pManager.AddGeometryParameter etc
        /// </summary>
        /// <param name="pManager">Method takes output "Parameter" holder</param>    
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            // Index 0
            pManager.AddGenericParameter("Analysis Task", "T", "Space Gass Buckling Analysis Task", GH_ParamAccess.item);
        }

        /// <summary>
        /// Reads the inputs and outputs the buckling analysis task
        /// </summary>
        /// <param name="DA">Injected code that handles all the input and output streams</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            //////////Inputs//////////////
            // Input Index 0
            int ist = 0, ims = 0;
            // Receives input 7, the number of buckling modes, and is passed as the task's second
            // constructor argument, the same slot the current buckling component fills with its
            // mode count.
            int intensioncomp = 1;
            bool bnl = false, bstabilize = false, bextra = false;
            // Fallbacks used only when GetData finds no value.
            double tol = 0.01, loadUpper = 1000, loadLower = 0.01, plate = 1;
            List<int> liLC = null;
            var laLC = new List<IGH_ComboCandidate>();
            // As in the current component, an unconnected list leaves liLC null, and a connected
            // one is reduced to candidate IDs.
            if (DA.GetDataList(0, laLC))
                liLC = laLC.ConvertAll(x => x.ID);
            // Solver options are filled field by field from inputs 1, 2 and 8 and then handed to
            // the task as a whole.
            SGSolverOptions _options = new SGSolverOptions();

            // Input Index 1
            DA.GetData(1, ref ist);
            // Unchecked cast: an index beyond the listed solver types becomes an unnamed enum
            // value.
            _options.mSolverType = (SGSolverOptions.SGSOLVERTYPE)ist;

            // Input Index 2
            DA.GetData(2, ref ims);
            _options.mOptimisationMethod = (SGSolverOptions.SGSOLVEROPTIMIZATIONMETHOD)ims;

            // Input Index 3
            DA.GetData(3, ref bnl);

            // Input Index 4
            DA.GetData(4, ref tol);

            // Input Index 5
            DA.GetData(5, ref loadUpper);

            // Input Index 6
            DA.GetData(6, ref loadLower);

            // Input Index 7
            DA.GetData(7, ref intensioncomp);

            // Input Index 8
            DA.GetData(8, ref plate);
            // Input 8 is copied unchanged into the drilling stiffness factor; the input
            // description gives its unit as Nmm/rad.
            _options.mPlateDrillingStiffFactor = plate;

            // Input Index 9
            DA.GetData(9, ref bstabilize);

            // Input Index 10
            DA.GetData(10, ref bextra);

            //////////////////Output//////////////////
            SGAnalysisTask task = new SGAnalysisTaskBuckling(new SGTaskFilter(liLC), intensioncomp, SGAnalysisTask.SGTENSIONCOMPEFFECTS.ACTIVATED, 1, tol, loadUpper, loadLower
                               , bnl, bstabilize, SGAnalysisTaskBuckling.SGEIGENTHEORY.INVERSEVECTOR, _options);
            // The tension/compression iteration count is fixed at 1 and the effect and eigen
            // theory at fixed members, so only the filter, mode count, tolerance, load factor
            // limits, non-linear and stabilise flags and the assembled options come from inputs.
            DA.SetData(0, new GH_SolverTask(task));
        }

        public override Guid ComponentGuid
        {
            // Differs from the current buckling component's GUID, so the two load as separate
            // components.
            get { return new Guid("{9D05D43A-9123-4F80-B297-3AEBC815C3D2}"); }
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                // Shares the props icon with the other solver components.
                return ZenviNia.Properties.Resources.props;
            }
        }
    }
}
