/*
 * Builds a SpaceGass buckling analysis task from twelve Grasshopper inputs and emits it, wrapped
 * in a GH_SolverTask, on a single output. RegisterInputParams fixes the input order, and
 * SolveInstance reads every value back by that same index, so adding, removing or reordering
 * inputs means editing both methods together. Each local variable starts from a fallback that is
 * kept only when GetData finds no value. The two enum inputs are read as integers and cast to
 * their enum types. The chosen load cases become an SGTaskFilter, and the solver options arrive as
 * an object produced by another component.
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
    /// Component drariVoAnalysisTaskBuckling. Inherits from GH_Component
    /// </summary>
    public class drariVoAnalysisTaskBuckling : GH_Component
    {
        // Constructor
        /// <summary>
        /// Initializes a new instance of the drariVoAnalysisTaskBuckling class. The class constructor is always empty
        /// </summary>
        public drariVoAnalysisTaskBuckling()
            : base(valroLix.mPref + "AnalysisTaskBuckling", "ggBATask", "Space Gass Buckling Analysis Task and Options. To be used when performing Buckling analysis", valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        {
        }

        /// <summary>
        /// Secondary exposure places the component in the lower band of its subcategory panel
        /// rather than the primary band.
        /// </summary>
        public override GH_Exposure Exposure
        {
            get
            {
                return GH_Exposure.secondary;
            }
        }


        /// <summary>
        /// Register input parameters - Where the Data access tasks for the flow are created
        /// </summary>
        /// <param name="pManager">Method takes input "Parameter" holder</param>
        /// find parameters at https://docalc.spacegass.com/w/Buckling_Analysis_Options
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Index 0
            pManager.AddGenericParameter("Load Cases and Combos", "C", "Load Case List. All Load Cases by default", GH_ParamAccess.list);

            // Index 1
            pManager.AddIntegerParameter("No. Buckling Modes", "N", "The number of buckling modes that are required.", GH_ParamAccess.item, 1);

            // Index 2
            var names = Enum.GetNames(typeof(SGAnalysisTask.SGTENSIONCOMPEFFECTS));
            // Integer input whose value SolveInstance casts to SGTENSIONCOMPEFFECTS; the
            // description text is built from the enum names, so it follows changes to that enum
            // without edits here.
            pManager.AddIntegerParameter("TC Effects", "TC", "Tension/compression-only effects: " + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, 0);
            // pManager[2] must be the parameter registered just above, so this index has to change
            // with any reordering; the 'as' cast gives null if that slot is not an integer
            // parameter.
            valroLixBasic.setIntParameterWithEnum(pManager[2] as Param_Integer, names);

            // Index 3
            pManager.AddIntegerParameter("TC Iterations", "I", "The number of Iterations for tension/compression effects. Used for Reverse and Gradual Options", GH_ParamAccess.item, 1);

            // Index 4
            pManager.AddBooleanParameter("Non-Linear Axial Force", "A", " The buckling analysis module performs its own static analysis first to determine the axial force distribution and you can nominate either linear or non-linear for this initial static analysis phase", GH_ParamAccess.item, false);

            // Index 5
            pManager.AddNumberParameter("Tolerance", "T", "The accuracy to which the buckling load factors will be calculated. For example, a tolerance of 0.01 means that the load factors will be within +/- 0.01 of the exact value." + valroLixBasic.NotImplementedMsg(), GH_ParamAccess.item, 0.01);

            // Index 6
            pManager.AddNumberParameter("Load Factor Upper", "T", "The upper limit above which the buckling analysis will no longer search for buckling load factors" + valroLixBasic.NotImplementedMsg(), GH_ParamAccess.item, 1000);

            // Index 7
            pManager.AddNumberParameter("Load Factor Lower", "T", "The lower limit below which the buckling analysis will not search for buckling load factors." + valroLixBasic.NotImplementedMsg(), GH_ParamAccess.item, 0.001);

            // Index 8
            pManager.AddBooleanParameter("Stabilize Nodes", "S", "Stabilize Unrestrained Nodes. Nodes that are free to rotate or translate in one or more directions without resistance from interconnecting members, restraints or constraints can be automatically restrained during the analysis so that instabilities don’t occur. "+ valroLixBasic.NotImplementedMsg(), GH_ParamAccess.item, false);

            // Index 9
            pManager.AddBooleanParameter("Extra Iterations", "E", "The buckling analysis is complete when the buckling load factor has reached the desired accuracy (as specified by the tolerance), however it is possible that at this point the buckling mode shapes are not totally accurate. Mode shape accuracy can be achieved by turning on the Extra iterations for mode shape accuracy option " + valroLixBasic.NotImplementedMsg(), GH_ParamAccess.item, false);

            // Index 10
            names = Enum.GetNames(typeof(SGAnalysisTaskBuckling.SGEIGENTHEORY));
            // Same pattern as the tension/compression input, listing the SGEIGENTHEORY names in
            // the description.
            pManager.AddIntegerParameter("Eigen Theory", "T", "Eigen Theory: " + valroLixBasic.summarizeEnum(names), GH_ParamAccess.item, 0);
            // Index 10 must stay in step with the registration order, as with index 2 above.
            valroLixBasic.setIntParameterWithEnum(pManager[10] as Param_Integer, names);

            // Index 11
            pManager.AddGenericParameter("Solver Options", "O", "General SpaceGass Solver Options", GH_ParamAccess.item);

            // Only the load case list and the solver options may be left unconnected; every other
            // input has a registered default. An empty load case list makes SolveInstance pass
            // null to the task filter, which the input description gives as all load cases.
            pManager[0].Optional = pManager[11].Optional = true;
        }

        /// <summary>
        /// Register output parameters - Where the Data access tasks for the flow are created
        /// All output parameters added using pManager.AddGeometryParameter etc
        /// </summary>
        /// <param name="pManager">Method takes output "Parameter" holder</param>    
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            // Index 0
            pManager.AddGenericParameter("Analysis Opts", "O", "Space Gass Buckling Analysis Task", GH_ParamAccess.item);
        }

        /// <summary>
        /// Reads the inputs and outputs the buckling analysis task
        /// </summary>
        /// <param name="DA">Injected code that handles all the input and output streams</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            //////////Inputs//////////////
            // Input Index 0
            int intensioncomp = 1, iit = 1;
            // Fallbacks used only when GetData returns no value; the registered parameter defaults
            // normally arrive first.
            bool bnl = false, bstabilize = false, bextra = false;
            double tol = 0.01, loadUpper = 1000, loadLower = 0.01;
            // Stays null unless input 0 supplies data, so the filter receives null rather than an
            // empty list.
            List<int> liLC = null;
            var laLC = new List<IGH_ComboCandidate>();
            // GetDataList returns false when nothing is connected, leaving liLC null; otherwise
            // each combo candidate is reduced to its integer ID, e.g. candidates with IDs 1 and 3
            // become [1, 3].
            if (DA.GetDataList(0, laLC))
                liLC = laLC.ConvertAll(x => x.ID);

            // Input Index 1
            DA.GetData(1, ref iit);

            // Input Index 2
            SGAnalysisTask.SGTENSIONCOMPEFFECTS tceffects = SGAnalysisTask.SGTENSIONCOMPEFFECTS.ACTIVATED;
            // The enum round-trips through an int: the ACTIVATED fallback is converted,
            // overwritten by input 2 when present, then cast back. C# does not check such casts,
            // so an integer outside the defined members becomes an unnamed enum value instead of
            // raising an error.
            int itc = (int)tceffects;
            DA.GetData(2, ref itc);
            tceffects = (SGAnalysisTask.SGTENSIONCOMPEFFECTS)itc;

            // Input Index 3
            DA.GetData(3, ref intensioncomp);

            // Input Index 4
            DA.GetData(4, ref bnl);

            // Input Index 5
            DA.GetData(5, ref tol);

            // Input Index 6
            DA.GetData(6, ref loadUpper);

            // Input Index 7
            DA.GetData(7, ref loadLower);

            // Input Index 8
            DA.GetData(8, ref bstabilize);

            // Input Index 9
            DA.GetData(9, ref bextra);

            // Input Index 10
            SGAnalysisTaskBuckling.SGEIGENTHEORY eigen = SGAnalysisTaskBuckling.SGEIGENTHEORY.INVERSEVECTOR;
            // Same int round trip as the tension/compression input, with INVERSEVECTOR as the
            // fallback.
            int ieigen = (int)eigen;
            DA.GetData(10, ref ieigen);
            eigen = (SGAnalysisTaskBuckling.SGEIGENTHEORY)ieigen;

            // Input Index 11
            var _options = new GH_SolverOptions();
            // If input 11 is unconnected, GetData returns false and the freshly constructed
            // GH_SolverOptions is kept, so its Value is still handed to the task.
            DA.GetData(11, ref _options);

            //////////////////Output//////////////////
            SGAnalysisTask task = new SGAnalysisTaskBuckling(new SGTaskFilter(liLC), iit, tceffects, intensioncomp, tol, loadUpper, loadLower
                            , bnl, bstabilize, eigen, _options.Value);
            // The task is built from the filter, mode count, tension/compression effect and its
            // iteration count, tolerance, upper and lower load factors, non-linear flag, stabilise
            // flag, eigen theory and solver options, in that order, and is wrapped so it can
            // travel along Grasshopper wires.
            DA.SetData(0, new GH_SolverTask(task));
        }

        /// <summary>
        /// Grasshopper matches saved definitions to this component by this identifier, so changing
        /// it stops existing files from finding the component.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("{223393EB-55C0-41E0-A9B2-984D2E91E8CA}"); }
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                // Uses the same props icon as the other solver components in this folder.
                return ZenviNia.Properties.Resources.props;
            }
        }
    }
}
