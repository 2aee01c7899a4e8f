/*
 * Two Grasshopper components that each read their inputs, build a SpaceGass static analysis task
 * and output it wrapped in a GH_SolverTask. The hidden component works from one combined
 * analysis-type enum: LINEAR produces a linear task, and any other value is split into a
 * non-linear theory, matrix and loading triple. It also decodes a single signed integer into the
 * tension/compression mode and its iteration count. The secondary component takes each non-linear
 * setting as its own enum input and takes solver options from an optional input instead of
 * building them.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using System.Windows;
using System.Windows.Forms;
using System.Drawing;
using ZenviNia.Structure;
using Rhino.Geometry;
using System.Collections.Generic;
using ZenviNia.Structure.SpaceGass;
using static ZenviNia.Structure.SpaceGass.SGAnalysisTaskStaticNonLinear;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Component that builds either a linear or a non-linear static task from one combined
    /// analysis-type input, with the step method fixed to MANUAL for the non-linear case.
    /// </summary>
    public class drariVoAnalysisTaskStaticSS_OBSOLETE: GH_Component
    {
        public drariVoAnalysisTaskStaticSS_OBSOLETE() : base(valroLix.mPref + "StaticAnalysisTask", "ggSGAT", "Space Gass Solver/Analysis Task to be used for performing solver analysis. Choose from Linear or Non-Linear Analysis and Defined Options", valroLix.mGHCat, valroLix.mGHSubCat + "Solver") { }
        /// <summary>
        /// Hidden exposure keeps the component off the toolbar, while documents that already
        /// contain it still load it through its GUID.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Load Cases and Combos", "C", "Load Case List. All Load Cases by default", GH_ParamAccess.list);

            string[] aNames = System.Enum.GetNames(typeof(SGAnalysisTask.SGANALYSISTYPEOLD));
            pManager.AddIntegerParameter("Analysis Type", "T", "Analysis Type" + valroLixBasic.summarizeEnum(aNames), GH_ParamAccess.item, (int)(SGAnalysisTask.SGANALYSISTYPEOLD.LINEAR));
            // The index given to pManager must equal the position of the parameter just added, so
            // reordering or inserting inputs means updating every index here and in SolveInstance.
            valroLixBasic.setIntParameterWithEnum(pManager[1] as Param_Integer, aNames);

            aNames = System.Enum.GetNames(typeof(SGSolverOptions.SGSOLVERTYPE));
            pManager.AddIntegerParameter("Solver Type", "S", "SpaceGass Solver Type" + valroLixBasic.summarizeEnum(aNames), GH_ParamAccess.item, (int)(SGSolverOptions.SGSOLVERTYPE.UNSYMMETRIC_SPARSE));
            valroLixBasic.setIntParameterWithEnum(pManager[2] as Param_Integer, aNames);

            aNames = System.Enum.GetNames(typeof(SGSolverOptions.SGSOLVEROPTIMIZATIONMETHOD));
            pManager.AddIntegerParameter("Optimization Method", "S", "Solver Optimization Mehtod" + valroLixBasic.summarizeEnum(aNames), GH_ParamAccess.item, (int)(SGSolverOptions.SGSOLVEROPTIMIZATIONMETHOD.AUTO));
            valroLixBasic.setIntParameterWithEnum(pManager[3] as Param_Integer, aNames);

            // Signed encoding decoded in SolveInstance: 0 activates the effects, any negative
            // value deactivates them, and a positive n requests reversal after n iterations.
            pManager.AddIntegerParameter("TC Effects", "TC", "The tension/compression-only effects activation in a static analysis,0=Activated, -1=Deactivated, Postive Value n is Integer to defined No reversal after n iterations", GH_ParamAccess.item, 0);
            pManager.AddIntegerParameter("Load Steps", "S", "Number of load steps in a Non-Linear static analysis", GH_ParamAccess.item, 10);
            pManager.AddIntegerParameter("Step Interations", "I", "Maximum number of iterations per load step in a Non-Linear static analysis", GH_ParamAccess.item, 10);
            pManager.AddNumberParameter("Convergence", "C", "Convergence accuracy in a non-linear static analysis, Provide a Number between 0-1", GH_ParamAccess.item, 0.999);
            // Only the load case input is optional; when it has no data, SolveInstance passes a
            // null ID list to the task filter.
            pManager[0].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Analysis Task", "T", "Space Gass Static Analysis Task", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // These starting values survive only when GetData finds no data for the matching
            // input; otherwise the registered defaults or the user's values replace them.
            int iAnalysisType = (int)(SGAnalysisTask.SGANALYSISTYPEOLD.LINEAR);
            int iSolverType = 0;
            int iOptimisationType = 0;
            int iTC = 0;
            int iSteps = 1, iStepIterations = 10;
            double dConvergence = 0.999;

            List<int> lstLoadCaseComboIDs = null;
            List<IGH_ComboCandidate> lstLstLoadCaseComboCandidates = new List<IGH_ComboCandidate>();
            // GetDataList returns false when the input holds nothing, leaving lstLoadCaseComboIDs
            // null rather than an empty list.
            if (DA.GetDataList(0, lstLstLoadCaseComboCandidates))
                lstLoadCaseComboIDs = lstLstLoadCaseComboCandidates.ConvertAll(x => x.ID);

            DA.GetData(1, ref iAnalysisType);
            // The cast does not check the range, so an integer that names no member reaches the
            // non-linear branch, matches none of the tests and keeps the defaults set just below.
            SGAnalysisTask.SGANALYSISTYPEOLD eType = (SGAnalysisTask.SGANALYSISTYPEOLD)iAnalysisType;

            // A fresh options object is built here; only solver type and optimisation method are
            // set from inputs, and every other field keeps its constructor value.
            SGSolverOptions opts = new SGSolverOptions();
            DA.GetData(2, ref iSolverType);
            opts.mSolverType = (SGSolverOptions.SGSOLVERTYPE)iSolverType;
            DA.GetData(3, ref iOptimisationType);
            opts.mOptimisationMethod = (SGSolverOptions.SGSOLVEROPTIMIZATIONMETHOD)iOptimisationType;

            DA.GetData(4, ref iTC);
            SGAnalysisTask.SGTENSIONCOMPEFFECTS eTC;
            int iTCIterations = 1;
            // For example, iTC = 5 gives REVERSAL_AFTER with 5 iterations, and iTC = -1 gives
            // DEACTIVATED with the iteration count left at 1.
            if (iTC < 0)
            {
                eTC = SGAnalysisTask.SGTENSIONCOMPEFFECTS.DEACTIVATED;
            }
            else if (iTC > 0)
            {
                eTC = SGAnalysisTask.SGTENSIONCOMPEFFECTS.REVERSAL_AFTER;
                iTCIterations = iTC;
            }
            else
                eTC = SGAnalysisTask.SGTENSIONCOMPEFFECTS.ACTIVATED;

            DA.GetData(5, ref iSteps);
            DA.GetData(6, ref iStepIterations);
            DA.GetData(7, ref dConvergence);

            SGAnalysisTask tsk = null;
            // The linear task receives the per-step iteration count but not the step count or
            // convergence, so inputs 5 and 7 have no effect on a LINEAR task.
            if (eType == SGAnalysisTask.SGANALYSISTYPEOLD.LINEAR)
                tsk = new SGAnalysisTaskStaticLinear(new SGTaskFilter(lstLoadCaseComboIDs), eTC, iTCIterations, iStepIterations, opts);
            else
            {
                // These values apply only when eType matches none of the branches below, for
                // example an out-of-range integer: first-order theory, geometric-stiffness matrix,
                // loading excluded.
                SGNONLINEARSOLVERTHEORY eTheory = SGNONLINEARSOLVERTHEORY.FIRST_ORDER;
                SGMATRIX solverMatrixType = SGMATRIX.SECOND_ORDER_GEOMETRIC_STIFFNESS;
                SGLOADING eLOADING = SGLOADING.EXCLUDED;

                // Each old analysis type maps to a theory, matrix and loading triple: the theory
                // follows the name's prefix, GEO_STIFF in a P-delta name gives the geometric-stiffness
                // matrix, ONLY excludes loading and AND_LOAD includes it.
                if (eType == SGAnalysisTask.SGANALYSISTYPEOLD.FIRST_ORDER_TENSION_COMPR_ONLY)
                {
                    eTheory = SGNONLINEARSOLVERTHEORY.FIRST_ORDER;
                    solverMatrixType = SGMATRIX.FIRST_ORDER;
                    eLOADING = SGLOADING.EXCLUDED;
                }
                else if (eType == SGAnalysisTask.SGANALYSISTYPEOLD.FIRST_ORDER_TENSION_COMPR_AND_LOAD)
                {
                    eTheory = SGNONLINEARSOLVERTHEORY.FIRST_ORDER;
                    solverMatrixType = SGMATRIX.FIRST_ORDER;
                    eLOADING = SGLOADING.INCLUDED;
                }
                else if (eType == SGAnalysisTask.SGANALYSISTYPEOLD.SECOND_ORDER_GEO_STIFF_TENSION_COMPR_ONLY)
                {
                    eTheory = SGNONLINEARSOLVERTHEORY.SECOND_ORDER_GEOMETRIC_STIFFNESS;
                    solverMatrixType = SGMATRIX.FIRST_ORDER;
                    eLOADING = SGLOADING.EXCLUDED;
                }
                else if (eType == SGAnalysisTask.SGANALYSISTYPEOLD.SECOND_ORDER_GEO_STIFF_TENSION_COMPR_AND_LOAD)
                {
                    eTheory = SGNONLINEARSOLVERTHEORY.SECOND_ORDER_GEOMETRIC_STIFFNESS;
                    solverMatrixType = SGMATRIX.FIRST_ORDER;
                    eLOADING = SGLOADING.INCLUDED;
                }
                else if (eType == SGAnalysisTask.SGANALYSISTYPEOLD.P_DELTA_TENSION_COMPR_ONLY)
                {
                    eTheory = SGNONLINEARSOLVERTHEORY.P_DELTA;
                    solverMatrixType = SGMATRIX.FIRST_ORDER;
                    eLOADING = SGLOADING.EXCLUDED;
                }
                else if (eType == SGAnalysisTask.SGANALYSISTYPEOLD.P_DELTA_TENSION_COMPR_AND_LOAD)
                {
                    eTheory = SGNONLINEARSOLVERTHEORY.P_DELTA;
                    solverMatrixType = SGMATRIX.FIRST_ORDER;
                    eLOADING = SGLOADING.INCLUDED;
                }
                else if (eType == SGAnalysisTask.SGANALYSISTYPEOLD.P_DDELTA_GEO_STIFF_TENSION_COMPR_ONLY)
                {
                    eTheory = SGNONLINEARSOLVERTHEORY.P_DELTA;
                    solverMatrixType = SGMATRIX.SECOND_ORDER_GEOMETRIC_STIFFNESS;
                    eLOADING = SGLOADING.EXCLUDED;
                }
                else if (eType == SGAnalysisTask.SGANALYSISTYPEOLD.P_DDELTA_GEO_STIFF_TENSION_COMPR_AND_LOAD)
                {
                    eTheory = SGNONLINEARSOLVERTHEORY.P_DELTA;
                    solverMatrixType = SGMATRIX.SECOND_ORDER_GEOMETRIC_STIFFNESS;
                    eLOADING = SGLOADING.INCLUDED;
                }
                // Stepping is always MANUAL here, so the Load Steps input directly sets the number
                // of steps.
                tsk = new SGAnalysisTaskStaticNonLinear(new SGTaskFilter(lstLoadCaseComboIDs), eTC, iTCIterations, SGNONLINEARSTEPMETHOD.MANUAL, iSteps, iStepIterations, eTheory, solverMatrixType, eLOADING, dConvergence, opts);
                // Only non-linear tasks get the old analysis type stored on them; a linear task
                // keeps whatever value its constructor leaves in mAnalysisTypeOLD.
                tsk.mAnalysisTypeOLD = eType;
            }

            // The task is wrapped so it can travel through a generic Grasshopper output to
            // downstream solver components.
            DA.SetData(0, new GH_SolverTask(tsk));
        }

        public override Guid ComponentGuid
        {
            // The GUID identifies the component in saved definitions, so changing it stops
            // existing files from finding this component.
            get { return new Guid("{BEDC9EB4-9194-44C9-A132-BA856B806E62}"); }
        }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.props; } }
    }

    /// <summary>
    /// Component that builds a non-linear static task from separate enum inputs and passes the
    /// connected solver options through instead of building its own.
    /// </summary>
    public class drariVoAnalysisTaskStaticNonLinear: GH_Component
    {
        public drariVoAnalysisTaskStaticNonLinear() : base(valroLix.mPref + "AnalysisTaskStaticNonLinear", "ggSGAT", "Space Gass Solver/Analysis Task to be used for performing Non-Linear Analysis", valroLix.mGHCat, valroLix.mGHSubCat + "Solver") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.secondary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Load Cases and Combos", "C", "Load Case List. All Load Cases by default", GH_ParamAccess.list);

            string[] aNames = System.Enum.GetNames(typeof(SGAnalysisTask.SGTENSIONCOMPEFFECTS));
            // Unlike the hidden component, the mode is chosen by the enum's integer value, and the
            // iteration count comes from a separate input.
            pManager.AddIntegerParameter("TC Effects", "TC", "Tension/compression-only effects: " + valroLixBasic.summarizeEnum(aNames), GH_ParamAccess.item,(int)SGAnalysisTask.SGTENSIONCOMPEFFECTS.ACTIVATED);
            valroLixBasic.setIntParameterWithEnum(pManager[1] as Param_Integer, aNames);
            pManager.AddIntegerParameter("TC Iterations", "I", "The number of Iterations for tension/compression effects. Used for Reverse and Gradual Options", GH_ParamAccess.item, 1);

            aNames = System.Enum.GetNames(typeof(SGNONLINEARSTEPMETHOD));
            // Stepping defaults to AUTO here, whereas the hidden component always uses MANUAL.
            pManager.AddIntegerParameter("Load Stepping Type", "S", "Steping Method: " + valroLixBasic.summarizeEnum(aNames), GH_ParamAccess.item, (int)SGNONLINEARSTEPMETHOD.AUTO);
            valroLixBasic.setIntParameterWithEnum(pManager[3] as Param_Integer, aNames);
            pManager.AddIntegerParameter("Load Steps", "S", "Number of load steps in a Non-Linear static analysis", GH_ParamAccess.item, 1);
            pManager.AddIntegerParameter("Step Interations", "I", "Maximum number of iterations per load step in a Non-Linear static analysis", GH_ParamAccess.item, 30);
            aNames = System.Enum.GetNames(typeof(SGNONLINEARSOLVERTHEORY));
            pManager.AddIntegerParameter("Solver Theory", "S", "Solver Theory: " + valroLixBasic.summarizeEnum(aNames), GH_ParamAccess.item, (int)SGNONLINEARSOLVERTHEORY.FIRST_ORDER);
            valroLixBasic.setIntParameterWithEnum(pManager[6] as Param_Integer, aNames);
            aNames = System.Enum.GetNames(typeof(SGMATRIX));
            pManager.AddIntegerParameter("Matrix", "M", "Solver Matrix Type: " + valroLixBasic.summarizeEnum(aNames), GH_ParamAccess.item, (int)SGMATRIX.SECOND_ORDER_GEOMETRIC_STIFFNESS);
            valroLixBasic.setIntParameterWithEnum(pManager[7] as Param_Integer, aNames);
            aNames = System.Enum.GetNames(typeof(SGLOADING));
            pManager.AddIntegerParameter("Loading", "M", "Loading Type: " + valroLixBasic.summarizeEnum(aNames), GH_ParamAccess.item, (int)SGLOADING.EXCLUDED);
            valroLixBasic.setIntParameterWithEnum(pManager[8] as Param_Integer, aNames);
            pManager.AddNumberParameter("Convergence", "C", "Convergence accuracy in a non-linear static analysis, Provide a Number between 0-1", GH_ParamAccess.item, 0.999);

            pManager.AddGenericParameter("Solver Options", "O", "General SpaceGass Solver Options", GH_ParamAccess.item);
            // The chained assignment marks both the load case input and the solver options input
            // (index 10) as optional.
            pManager[0].Optional = pManager[10].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Analysis Task", "O", "Space Gass Static Analysis Opttions", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            SGAnalysisTask.SGTENSIONCOMPEFFECTS tensionCompEffect = SGAnalysisTask.SGTENSIONCOMPEFFECTS.ACTIVATED;
            int iTensionCompIterations = 1;
            int iMethod = 0, iSteps = 1, iStepIterations = 10;
            // These starting values matter only when an input yields no data; each is cast to its
            // enum when the task is built.
            int iSolverTheory = (int)SGNONLINEARSOLVERTHEORY.FIRST_ORDER, iLoading = (int)SGLOADING.EXCLUDED, iSolverMatrix = (int)SGMATRIX.SECOND_ORDER_GEOMETRIC_STIFFNESS;
            double dConvergence = 0.999;

            List<int> lstLoadCaseComboIDs = null;
            List<IGH_ComboCandidate> lstLstLoadCaseComboCandidates = new List<IGH_ComboCandidate>();
            // OfType skips null entries, so a gap in the input list is dropped instead of failing
            // when its ID is read.
            if (DA.GetDataList(0, lstLstLoadCaseComboCandidates))
                lstLoadCaseComboIDs = (from IGH_ComboCandidate x in lstLstLoadCaseComboCandidates.OfType<IGH_ComboCandidate>() select x.ID).ToList();

            SGSolverOptions opts = new SGSolverOptions();
            // Seeding from the enum default means an input with no data leaves ACTIVATED in place
            // after the cast back.
            int iTensionComp = (int)tensionCompEffect;
            DA.GetData(1, ref iTensionComp);
            tensionCompEffect = (SGAnalysisTask.SGTENSIONCOMPEFFECTS)iTensionComp;
            DA.GetData(2, ref iTensionCompIterations);
            DA.GetData(3, ref iMethod);
            DA.GetData(4, ref iSteps);
            DA.GetData(5, ref iStepIterations);
            DA.GetData(6, ref iSolverTheory);
            DA.GetData(7, ref iSolverMatrix);
            DA.GetData(8, ref iLoading);
            DA.GetData(9, ref dConvergence);
            // When input 10 has no data, GetData leaves this default-constructed wrapper
            // untouched, and its Value is what reaches the task.
            GH_SolverOptions ghOpts = new GH_SolverOptions();
            DA.GetData(10, ref ghOpts);

            // Every integer is cast to its enum without a range check, so out-of-range values pass
            // through to the task as undefined enum values.
            SGAnalysisTask tsk = new SGAnalysisTaskStaticNonLinear(new SGTaskFilter(lstLoadCaseComboIDs), tensionCompEffect, iTensionCompIterations, (SGNONLINEARSTEPMETHOD)iMethod, iSteps, iStepIterations, (SGNONLINEARSOLVERTHEORY)iSolverTheory, (SGMATRIX)iSolverMatrix, (SGLOADING)iLoading, dConvergence, ghOpts.Value);
            DA.SetData(0, new GH_SolverTask(tsk));
        }

        public override Guid ComponentGuid
        {
            // This GUID differs from the hidden component's, so the two load as separate
            // components in saved definitions.
            get { return new Guid("{0DBC0579-CF2F-4DFF-A621-3482E11362F4}"); }
        }
        /// <summary>
        /// Both components return the same icon resource, so they look alike on the canvas.
        /// </summary>
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.props; } }
    }
}
