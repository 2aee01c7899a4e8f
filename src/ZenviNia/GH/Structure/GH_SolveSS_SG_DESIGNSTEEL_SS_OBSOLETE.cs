/*
 * Grasshopper components for Space Gass steel design: a hidden legacy solver that runs analysis
 * and design in one call, plus three components that produce AS4100 design codes or design tasks.
 * The solver combines a design code item with a filter built from the load case IDs to form one
 * SGSteelDesignTask. It then passes that task, the result queries and the analysis tasks to
 * valroLixUtil.design, whose returned string becomes the log. The hidden code component outputs
 * the GH_DesignCode that the solver reads at its Design Code input. The task components output
 * GH_DesignTask items that hold both a code and a filter.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;

using Grasshopper.Kernel;
using Rhino.Geometry;
using ZenviNia.Structure;
using ZenviNia.Ifc;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Data;
using Microsoft.Win32;
using ZenviNia.Structure.SpaceGass;
using dorleTro;

using ggRhinoSPACEGASS;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Hidden legacy solver. It does its work only when Enabled is true and a design code can be
    /// read from input 3.
    /// </summary>
    public class drariVoDesignSteelSS_OBSOLETE : valroLixSolveBase
    {
        public drariVoDesignSteelSS_OBSOLETE() : base(valroLix.mPref + "DesignSteel", "ggD", "This component will execute Structural Analysis solution and Steel design process.  Advisable to have only one design component per model and manage result extraction using list access in Grasshopper. Ensure that SpaceGass is not open prior to running the Solver.", valroLix.mGHCat, valroLix.mGHSubCat+"Solver")
        {           
        }
        /// <summary>
        /// Hidden exposure removes the component from the toolbar, while saved definitions that
        /// contain it still load.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden ; } }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("Enabled", "E", "Solver Enabled", GH_ParamAccess.item, false);
            pManager.AddTextParameter("Model File", "F", "Folder or file name for saved model (file name should end with .sdb)", GH_ParamAccess.item, "");
            pManager.AddBooleanParameter("Close At End", "C", "No longer effective, always set to true", GH_ParamAccess.item, true);
            pManager.AddGenericParameter("Design Code", "C", "Design Code", GH_ParamAccess.item);
            pManager.AddGenericParameter("Cases", "S", "Cases to Check Steel Design Against. Defaults to All Cases", GH_ParamAccess.list);
            pManager.AddGenericParameter("Design Result Queries", "DQ", "Design Result Queries. Design Member Groups", GH_ParamAccess.list);
            pManager.AddGenericParameter("Analysis Result Queries", "AQ", "Analysis Result Queries", GH_ParamAccess.list);
            pManager.AddGenericParameter("Design Options", "S", "Space Gass General Steel Design Options", GH_ParamAccess.item);
            pManager.AddGenericParameter("Analysis Options", "O", "Static and Buckling Analysis Options", GH_ParamAccess.list);
            // The Path default is taken from drariVo.sPath at the moment the inputs are
            // registered.
            pManager.AddTextParameter("Path", "P", "Path to SpaceGass Application folder", GH_ParamAccess.item, drariVo.sPath);

            // Flatten mapping merges any tree on the cases and query inputs into one list, so a
            // single solve sees every item instead of running once per branch.
            pManager[4].DataMapping = pManager[5].DataMapping = pManager[6].DataMapping = GH_DataMapping.Flatten;
            // Inputs 7 and 8 can be left unconnected. Input 3, the design code, is not marked
            // optional.
            pManager[7].Optional = pManager[8].Optional = true;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Analysis Results", "RA", "Analysis Results", GH_ParamAccess.tree);
            pManager.AddGenericParameter("Design Results", "RD", "Design Results", GH_ParamAccess.tree);
            pManager.AddTextParameter("Log", "L", "Log", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool bClose = true;
            bool ena = false;
            List<List<object>> resultsAnalysis = new List<List<object>>();
            List<List<object>> resultsDesign = new List<List<object>>();
            string sLog = "";
            DA.GetData<bool>(0, ref ena);
            // When the solver is disabled, it returns before setting any output, so downstream
            // components get no data from this solve.
            if (!ena)
                return;
            // mEnabled belongs to valroLixSolveBase and is set here only after the Enabled check
            // passes.
            mEnabled = true;
            try
            {
                string spath = ""; 
                DA.GetData<string>(1, ref spath);
                // An empty path passes this check. Any other value must end with .sg, compared
                // case-sensitively, so model.SG is rejected with a warning and the solve stops.
                if (spath != "" && !spath.EndsWith(".sg")) { AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "File must have extension .sg"); return; }
                DA.GetData<bool>(2, ref bClose);

                List<GH_LoadAggregate> loads = new List<GH_LoadAggregate>();
                DA.GetDataList<GH_LoadAggregate>(4, loads);
                // Each case is cast to StructObj for its ID. With nothing connected the list is
                // empty rather than null, unlike the IDs in the filter component.
                List<int> sgCaseIDs = loads.ConvertAll(x => ((StructObj)x.Value).ID);
                GH_DesignCode name = null;
                // All analysis and design work happens inside this branch. If no design code is
                // read, execution skips to the outputs with empty result lists and an empty log.
                if (DA.GetData<GH_DesignCode>(3, ref name))
                {
                    List<GH_ResultsExtract> query = new List<GH_ResultsExtract>();
                    List<GH_ResultsExtract> query2 = new List<GH_ResultsExtract>();
                    // Input 6 holds the analysis queries and input 5 the design queries.
                    DA.GetDataList<GH_ResultsExtract>(6, query);
                    // Unwraps each GH_ResultsExtract to its Value so the solver receives plain
                    // ResultsExtract objects. The list capacity matches the input count.
                    List<ZenviNia.Structure.Results.ResultsExtract> analQueries = new List<ZenviNia.Structure.Results.ResultsExtract>(query.Count);
                    for (int i = 0; i < query.Count; i++)
                        analQueries.Add(query[i].Value);
                    DA.GetDataList<GH_ResultsExtract>(5, query2);
                    List<ZenviNia.Structure.Results.ResultsExtract> designQueries = new List<ZenviNia.Structure.Results.ResultsExtract>(query2.Count);
                    for (int i = 0; i < query2.Count; i++)
                        designQueries.Add(query2[i].Value);

                    SGAnalysisTaskStaticLinear aso = new SGAnalysisTaskStaticLinear();
                    SGAnalysisTaskBuckling abo = new SGAnalysisTaskBuckling();
                    SGAnalysisTaskDynamicFrequency afo = new SGAnalysisTaskDynamicFrequency();

                    List<GH_SolverTask> oAnalysisOptions = new List<GH_SolverTask>();
                    // Input 8 supplies the analysis tasks. Each GH_SolverTask is unwrapped to its
                    // SGAnalysisTask when it is passed to the solver.
                    DA.GetDataList<GH_SolverTask>(8, oAnalysisOptions);

                    GH_SteelDesignOptions sdOption = new GH_SteelDesignOptions();
                    // Input 7, the design options; this read result is not used further.
                    DA.GetData<GH_SteelDesignOptions>(7, ref sdOption);

                    // This filter is built from load case IDs only, so member group and section
                    // property IDs are not part of the design task on this path.
                    SGTaskFilter taskFilter = new SGTaskFilter(sgCaseIDs);
                    // Pairs the design code from input 3 with the case filter. The result is the
                    // only steel design task passed to the solver.
                    SGSteelDesignTask dtask = new SGSteelDesignTask(name.Value, taskFilter);
                    GH_SteelDesignOptions dOption = new GH_SteelDesignOptions();
                    DA.GetData<GH_SteelDesignOptions>(7, ref dOption);

                    // The application path defaults to drariVo.sPath when input 9 is empty.
                    string sepath = drariVo.sPath; string sWarnings = "";
                    DA.GetData<string>(9, ref sepath);
                    // Export options are default-constructed, and no input configures them.
                    SGSolveExportOptions exO = new SGSolveExportOptions();

                    // Passes sepath as the application folder and spath as the model file,
                    // together with the two result lists that are later converted for outputs 0
                    // and 1. The returned string becomes the Log output, and sWarnings is passed
                    // by reference.
                    sLog = valroLixUtil.design(sepath, spath, exO, oAnalysisOptions.ConvertAll<SGAnalysisTask>(x => x.Value), new List<SGSteelDesignTask>() { dtask }, analQueries, resultsAnalysis, designQueries, resultsDesign, ref sWarnings);
                }
            }
            catch (Exception ex)
            {
                // Any exception from reading inputs, solving or extracting results becomes a
                // warning. Returning here leaves all three outputs unset for this solve.
                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Error in conducting analysis or extracting result." + ex.Message);
                return;
            }
            GH_Structure<IGH_Goo> gAnal = new GH_Structure<IGH_Goo>();
            // This point is also reached when no design code was read, in which case the
            // converters receive empty result lists.
            DA.SetDataTree(0, GH_ResultsExtract.convert(resultsAnalysis));
            DA.SetDataTree(1, GH_ResultsExtract.convert(resultsDesign));
            DA.SetData(2, sLog);
        }
        public override Guid ComponentGuid { get { return new Guid("{DBE5BD61-CEC6-418C-886B-1F0369734786}"); } }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mBeamAtt; } }
    }
    /// <summary>
    /// Current AS4100 task component. It exposes only the design-or-check choice and an optional
    /// filter, and fixes the other three code options to true.
    /// </summary>
    public class drariVoDesignSteelTaskAS4100 : valroLixCompStructureDesign
    {        
        public drariVoDesignSteelTaskAS4100() : base(valroLix.mPref + "DesignTaskSteelAS4100", "ggDTS4100", "Steel Design Code Task AS 4100-1998")
        {
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Design Task", "D", "Steel Design Code AS4100", GH_ParamAccess.item);
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.senary; } }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("Design", "D", "Design members if true, check if false", GH_ParamAccess.item, false);
            pManager.AddGenericParameter("Design Filter", "F", "Perform Design Task using a Filtered Selection Component", GH_ParamAccess.item);

            pManager[1].Optional = true;
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool ec=true;
            bool pc = true;
            bool ktc = true;
            bool des = false;
            DA.GetData<bool>(0, ref des);
            // The last three arguments take the positions that the obsolete variants below fill
            // from their inputs 0 to 2.
            SG4100DesignCode sa = new SG4100DesignCode(des, ec, pc, ktc);
            GH_DesignTaskSteelFilter sf = new GH_DesignTaskSteelFilter();
            // sf starts as a default-constructed wrapper, so when the filter input is empty the
            // task is still built, using whatever that wrapper's Value holds.
            DA.GetData<GH_DesignTaskSteelFilter>(1, ref sf);
            SGSteelDesignTask task = new SGSteelDesignTask(sa, sf.Value);
            // The output wraps the code and the filter together, whereas the hidden code component
            // outputs the code alone.
            DA.SetData(0, new GH_DesignTask(task));
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }
        /// <summary>
        /// The obsolete variant below registers the same name and nickname, so saved definitions
        /// tell the two apart only by this GUID.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("39eabe7e-f1b9-46ea-9351-0827726643f9"); } }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mBeamAtt; } }
    }
    /// <summary>
    /// Hidden predecessor of the AS4100 task component. It exposes the three code options as inputs
    /// and accepts an optional filter.
    /// </summary>
    public class drariVoDesignSteelTaskAS4100_SS_OBSOLETE : valroLixCompStructureDesign
    {
        public drariVoDesignSteelTaskAS4100_SS_OBSOLETE() : base(valroLix.mPref + "DesignTaskSteelAS4100", "ggDTS4100", "Steel Design Code Task AS 4100-1998")
        {
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Design Task", "D", "Steel Design Code AS4100", GH_ParamAccess.item);
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("Consider Eccentric", "E", "Consider eccentric effects", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Convert Comp Le to Principal", "P", "Convert compression effective lengths to principal axes", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Kt for Tens Mems", "K", "Use Kt factor for tension members", GH_ParamAccess.item, true);
            pManager.AddGenericParameter("Design Filter", "F", "Perform Design Task using a Filtered Selection Component", GH_ParamAccess.item);
            pManager.AddGenericParameter("Design Params", "P", "Standard Steel Design Paramaters", GH_ParamAccess.item);
            pManager[3].Optional = pManager[4].Optional = true;
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool ec = true;
            bool pc = true;
            bool ktc = true;
            DA.GetData<bool>(0, ref ec);
            DA.GetData<bool>(1, ref pc);
            DA.GetData<bool>(2, ref ktc);
            // false fills the position where the current task component passes its Design input,
            // so this variant always supplies false there.
            SG4100DesignCode sa = new SG4100DesignCode(false, ec, pc, ktc);

            GH_DesignTaskSteelFilter sf = new GH_DesignTaskSteelFilter();
            DA.GetData<GH_DesignTaskSteelFilter>(3, ref sf);
            GH_SteelDesignOptions sdoption = new GH_SteelDesignOptions();
            DA.GetData<GH_SteelDesignOptions>(4, ref sdoption);
            // The filter from input 3 is attached as in the current component. If that input is
            // empty, the default-constructed wrapper's Value is used.
            SGSteelDesignTask task = new SGSteelDesignTask(sa, sf.Value);
            DA.SetData(0, new GH_DesignTask(task));
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }
        public override Guid ComponentGuid { get { return new Guid("{843BAC14-88AE-4FCA-B13B-52BD4A4F1E5A}"); } }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mBeamAtt; } }
    }
    /// <summary>
    /// Hidden component that outputs only an AS4100 design code, the GH_DesignCode type the legacy
    /// solver reads at its input 3.
    /// </summary>
    public class drariVoDesignSteelTaskAS4100SS_OBSOLETE : valroLixCompStructureDesign
    {
        public drariVoDesignSteelTaskAS4100SS_OBSOLETE() : base(valroLix.mPref + "SteelDesignCodeAS4100", "ggSDAS4100", "Steel Design Code AS 4100-1998")
        {
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Design Code", "D", "Steel Design Code AS4100", GH_ParamAccess.item);
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("Consider Eccentric", "E", "Consider eccentric effects", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Convert Comp Le to Principal", "P", "Convert compression effective lengths to principal axes", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Kt for Tens Mems", "K", "Use Kt factor for tension members", GH_ParamAccess.item, true);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool ec = true;
            bool pc = true;
            bool ktc = true;
            DA.GetData<bool>(0, ref ec);
            DA.GetData<bool>(1, ref pc);
            DA.GetData<bool>(2, ref ktc);
            // Same construction as the other obsolete variant, with false fixed in the first
            // position. No filter is attached because the output is a code rather than a task.
            SG4100DesignCode sa = new SG4100DesignCode(false, ec, pc, ktc);
            DA.SetData(0, new GH_DesignCode(sa));
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }
        /// <summary>
        /// Grasshopper binds saved instances of this component to this GUID, so changing it breaks
        /// definitions that still contain it.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{98D81FBA-A229-49C9-AFCA-3824FFEB9C6E}"); } }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mBeamAtt; } }
    }
}
