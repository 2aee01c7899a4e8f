/*
 * Builds a SpaceGass buckling analysis task from ten single-value inputs and sends it out wrapped
 * in a GH_SolverTask. The component is hidden from the toolbar. RegisterInputParams fixes the
 * input order, and SolveInstance reads the inputs back by those same positions, so adding or
 * moving an input means changing both methods. Solver type, optimisation method and drilling
 * stiffness go into a new SGSolverOptions. The remaining values, together with that options
 * object, go straight to the SGAnalysisTaskBuckling constructor.
 */
using System;
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;

using ZenviNia.Structure.SpaceGass;
using static ZenviNia.Structure.SpaceGass.SGSolverOptions;
using static ZenviNia.Structure.SpaceGass.SGAnalysisTaskBuckling;
using rc = Rhino.Commands;
using gc = Grasshopper.CentralSettings;
using System.Runtime.Remoting.Messaging;

namespace ZenviNia.GH.Structure
{
    public class drariVoAnalysisTaskBucklingSS_OBSOLETE : GH_Component
    {
        /// <summary>
        /// Passes name, nickname, description, category and subcategory to GH_Component in that
        /// order. The name and category strings are the shared valroLix values with a literal
        /// suffix appended.
        /// </summary>
        public drariVoAnalysisTaskBucklingSS_OBSOLETE()
          : base(valroLix.mPref + "BucklingAnalysisOptions", "ggBAO", "Space Gass Buckling Analysis Options. To be used when performing Buckling analysis",
                valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        { }
        /// <summary>
        /// Hidden keeps the component off the toolbar, while definitions that already contain it
        /// still load through ComponentGuid.
        /// </summary>
        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.hidden; }
        }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // Enum.GetNames supplies the labels for both the description text and the input's
            // value list. SolveInstance casts the chosen integer to SGSOLVERTYPE as is, so the
            // number is taken as the enum's underlying value.
            string[] sSolverType = Enum.GetNames(typeof(SGSolverOptions.SGSOLVERTYPE));
            pManager.AddIntegerParameter("Solver Type", "S", "SpaceGass Solver Type" + valroLixBasic.summarizeEnum(sSolverType), GH_ParamAccess.item, 0);
            // pManager[0] is the input added just above, so this index has to follow its
            // registration position.
            valroLixBasic.setIntParameterWithEnum(pManager[0] as Param_Integer, sSolverType);

            string[] sMethod = Enum.GetNames(typeof(SGSolverOptions.SGSOLVEROPTIMIZATIONMETHOD));
            pManager.AddIntegerParameter("Optimization Method", "S", "Solver Optimization Mehtod" + valroLixBasic.summarizeEnum(sMethod), GH_ParamAccess.item, 0);
            valroLixBasic.setIntParameterWithEnum(pManager[1] as Param_Integer, sMethod);

            // Inputs 2 to 9 are read back by exactly these positions in SolveInstance. The
            // defaults given here are what GetData yields when nothing is wired.
            pManager.AddBooleanParameter("Non-Linear Axial Force", "A", " The buckling analysis module performs its own static analysis first to determine the axial force distribution and you can nominate either linear or non-linear for this initial static analysis phase", GH_ParamAccess.item, false);
            pManager.AddNumberParameter("Tolerance", "T", "The accuracy to which the buckling load factors will be calculated. For example, a tolerance of 0.01 means that the load factors will be within +/- 0.01 of the exact value.", GH_ParamAccess.item, 0.01);
            pManager.AddNumberParameter("Load Factor Upper", "T", "The upper limit above which the buckling analysis will no longer search for buckling load factors", GH_ParamAccess.item, 1000);
            pManager.AddNumberParameter("Load Factor Lower", "T", "The lower limit below which the buckling analysis will not search for buckling load factors.", GH_ParamAccess.item, 0.001);
            pManager.AddIntegerParameter("No. Buckling Modes", "N", "The number of buckling modes that are required.", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Plate Drilling Stiffnss", "P", "The rotational stiffness of a plate element about its normal (local z) axis is commonly known as its drilling stiffness. Nmm/rad", GH_ParamAccess.item, 1.0);
            pManager.AddBooleanParameter("Stabilize Nodes", "S", "Stabilize Unrestrained Nodes. Nodes that are free to rotate or translate in one or more directions without resistance from interconnecting members, restraints or constraints can be automatically restrained during the analysis so that instabilities don’t occur.", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Extra Iterations", "E", "The buckling analysis is complete when the buckling load factor has reached the desired accuracy (as specified by the tolerance), however it is possible that at this point the buckling mode shapes are not totally accurate. Mode shape accuracy can be achieved by turning on the Extra iterations for mode shape accuracy option", GH_ParamAccess.item, false);
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Analysis Opts", "O", "Space Gass Buckling Analysis Opttions", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // These starting values only remain if a read fails. For example, j starts at 1, but
            // the input's default of 0 replaces it on a successful read.
            int i = 0, j = 1;
            int iBucklingNoModes = 1;
            bool bNonLinearAxialForce = false, bStabilizeNodes = false;
            bool bExtraIts = false;
            double dTol = 0.01, dUpper = 1000, dTolLower = 0.01, dDrillingStiff = 1;
            // A new options object is made on every solve and handed to the task built below.
            SGSolverOptions so = new SGSolverOptions();
            DA.GetData(0, ref i);
            so.mSolverType = (SGSOLVERTYPE)i;
            DA.GetData(1, ref j);
            so.mOptimisationMethod = (SGSOLVEROPTIMIZATIONMETHOD)j;
            
            DA.GetData(2, ref bNonLinearAxialForce);
            DA.GetData(3, ref dTol);
            DA.GetData(4, ref dUpper);
            DA.GetData(5, ref dTolLower);
            DA.GetData(6, ref iBucklingNoModes);
            DA.GetData(7, ref dDrillingStiff);
            // Drilling stiffness is the only plain value stored on the options object; the other
            // numbers and flags go to the task constructor instead.
            so.mPlateDrillingStiffFactor = dDrillingStiff;
            DA.GetData(8, ref bStabilizeNodes);
            DA.GetData(9, ref bExtraIts);
            // The arguments are: a filter with no case list, the mode count, the default
            // SGTENSIONCOMPEFFECTS value, a literal 1, then tolerance, upper and lower load factor
            // limits, the non-linear axial flag, the stabilise flag, SGEIGENTHEORY.UNKNOWN and the
            // options. The three limits are doubles passed by position, so swapping them still
            // compiles.
            SGAnalysisTask task = new SGAnalysisTaskBuckling(new SGTaskFilter(), iBucklingNoModes, default(SGAnalysisTask.SGTENSIONCOMPEFFECTS), 1, dTol, dUpper, dTolLower, bNonLinearAxialForce, bStabilizeNodes, SGEIGENTHEORY.UNKNOWN, so);
            DA.SetData(0, new GH_SolverTask(task));
        }
        /// <summary>
        /// Saved definitions find this component by this GUID, so it has to stay the same.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{8ED7B422-1697-4BEC-9EAB-95FD3ADE5F2C}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.props; } }
    }
}
