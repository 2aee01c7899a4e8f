/*
 * Three Grasshopper components that run a SPACE GASS analysis. Each one reads its inputs and
 * collects the analysis tasks and result queries. It works out the application path and passes
 * everything to valroLixUtil.solve, which fills a nested list of result rows in place and returns
 * a log string by ref. The rows become a data tree through GH_ResultsExtract.convert and go to
 * output 0, and the log goes to output 1. drariVoSolve and drariVoSolve5_OBSOLETE run when their
 * button fires or Enabled is true, while drariVoSolve_SS4_OBSOLETE runs only when Enabled is true.
 * Any exception thrown inside the solve block is caught and shown as a runtime error instead of
 * leaving SolveInstance.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Data;
using ZenviNia.StructuralHidden;

using Results = ZenviNia.Structure.Results;

using ZenviNia.Properties;

namespace ZenviNia.GH.Structure
{
    using Structure = ZenviNia.Structure;

    /// <summary>
    /// Button-driven solver that also takes an optional Model Settings input at index 2. The
    /// moving-load settings from that input are copied into the bake options before solving.
    /// </summary>
    public class drariVoSolve : valroLixButtonComponentSolveBase
    {
        #region Methods

        public drariVoSolve() : base(valroLix.mPref + "Solver", "ggS", "This component will execute Structural Analysis solution process and query results.  Advisable to have only one solver component per model and manage result extraction using list access in Grasshopper.", valroLix.mGHCat, valroLix.mGHSubCat+"Solver") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.primary; } }
        /// <summary>
        /// The button label adds the model type string from ggPluginBasic, so the caption follows
        /// the configured model type.
        /// </summary>
        public override string getButtonText() { return "Solve " + ggPluginBasic.mStrModelType; }
        public override string getButtonTextTwo() { return ""; }
        /// <summary>
        /// Input indices are 0 Enabled, 1 Save File, 2 Model Settings, 3 Template File, 4 Close At
        /// End, 5 Analysis Tasks, 6 Result Queries and 7 Export Options. SolveInstance reads by
        /// these numbers, so inserting or reordering a parameter here must be matched there.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("Enabled", "E", "Solver Enabled. This overwrites the Button to allow continuous solving", GH_ParamAccess.item, false);
            pManager.AddTextParameter("Save File", "M", "Optional Input for Saving SPACEGASS model. " + valroLixBasic.filePathInfo(ggPluginBasic.mExt), GH_ParamAccess.item);
            pManager.AddGenericParameter("Model Settings", "S", "Additional Application Model Settings that can be set on bake. For SG this includes Moving Load Generation Settings", GH_ParamAccess.item);
            pManager.AddTextParameter("Template File", "T", "Existing SPACE GASS file to merge with. If left blank a new file will be opened", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Close At End", "C", "Close SPACE GASS application upon completion", GH_ParamAccess.item, false);
            pManager.AddGenericParameter("Analysis Tasks", "A", "SPACE GASS Analysis Tasks", GH_ParamAccess.list);
            pManager.AddGenericParameter("Result Queries", "Q", "Result Queries", GH_ParamAccess.list);
            pManager.AddGenericParameter("Export Options", "O", "Additional Export Options to be completed during Solve Process", GH_ParamAccess.item);
            // Enabled, Close At End and Analysis Tasks stay required. Enabled and Close At End
            // have default values, so only Analysis Tasks has to be wired.
            pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = pManager[6].Optional = pManager[7].Optional = true;

            // Flattening merges every branch of the task and query trees into one list, so one
            // SolveInstance call sees all of them and the model is solved once rather than once
            // per branch.
            pManager[5].DataMapping = pManager[6].DataMapping = GH_DataMapping.Flatten;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            // Filled from the nested result list by GH_ResultsExtract.convert.
            pManager.AddGenericParameter("Results", "R", "Results", GH_ParamAccess.tree);
            pManager.AddTextParameter("Log", "L", "Log", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool closeSpaceGassAfterSolve = true;
            string modelPath = "", templateFile = "", log = "", file = "";

            List<List<Object>> data = new List<List<object>>();

            // mEnabled is only ever set to true here, and only when Enabled is wired and true; a
            // false input does not clear it.
            bool enabled = false;
            if (DA.GetData(0, ref enabled))
                if (enabled)
                    mEnabled = true;
            // When neither the button nor Enabled triggers a run, the try block is skipped but the
            // outputs are still set from the empty data list and empty log.
            if (ButtonActivate() || enabled)
            {
                try
                {
                    // The Save File path goes through filePathWithGhDefault with the current
                    // document and the model extension only when it is supplied; otherwise
                    // modelPath stays empty.
                    if (DA.GetData(1, ref modelPath))
                        modelPath = valroLixBasic.filePathWithGhDefault(modelPath, OnPingDocument(), ggPluginBasic.mExt,  true);
                    // The extension check is case-insensitive because of ToLower, so "Base.SG"
                    // passes while "Base.txt" throws, and the catch below reports the message.
                    if (DA.GetData(3, ref templateFile) && !templateFile.ToLower().EndsWith(".sg"))
                        throw new Exception("XXX Template File extension should be .sg");
                    DA.GetData(4, ref closeSpaceGassAfterSolve);
                    List<GH_SolverTask> tasks = new List<GH_SolverTask>();
                    DA.GetDataList(5, tasks);
                    List<GH_ResultsExtract> results = new List<GH_ResultsExtract>();
                    DA.GetDataList(6, results);
                    // Pre-built so that an unwired Export Options still gives solve a wrapper to
                    // take .Value from.
                    GH_SolveExportOptions exp = new GH_SolveExportOptions();
                    DA.GetData(7, ref exp);
                    // The settings object provides the BakeOptions used both for the application
                    // path and as the options passed to solve.
                    valroLixSettingsDocObject comp = valroLixSettingsDocObject.EnsureSettings(this);
                    GH_ModelSettings ghms = new GH_ModelSettings();
                    // Only the moving-load generation part of Model Settings is used; it replaces
                    // that field on the BakeOptions before solve is called.
                    if (DA.GetData(2, ref ghms))
                        comp.BakeOptions.mMovingLoadSettings = ghms.Value.mMovingLoadGenerationSettings;
                    // The path is resolved in order: the path stored in the bake options, then
                    // automatic detection. If both are empty, or the file is missing, the run
                    // stops with an error message.
                    string path = comp.BakeOptions.ApplicationPath;
                    if (string.IsNullOrEmpty(path))
                        path = Structure.StructureAnalysisModel.DetectSPACEGASSPath();
                    if (string.IsNullOrEmpty(path))
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, ("XXX Application path needs to be set. Use Bake Component to set SPACE GASS application path"));
                        // Returning here skips both SetData calls at the end, so neither output
                        // gets data on this run.
                        return;
                    }
                    if (!System.IO.File.Exists(path))
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, ("XXX Application path not found.  Use Bake Component to set SPACE GASS application path"));
                        return;
                    }
                    // Tasks and queries are unwrapped from their Grasshopper wrappers through
                    // .Value. data is filled in place, and log and file come back by ref.
                    valroLixUtil.solve(path, modelPath, templateFile, comp.BakeOptions, exp.Value, tasks.ConvertAll(x => x.Value), results.ConvertAll(x => x.Value),
                        data, ref log, ref file);
                }
                catch (Exception e)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Error in conducting analysis or extracting result.  Please contact Sam for assistance " + e.Message);
                    // On failure the Log output carries the exception message followed by whatever
                    // log text solve wrote before it failed.
                    DA.SetData(1, e.Message + "\r\n" + log);
                    return;
                }
            }

            DA.SetDataTree(0, GH_ResultsExtract.convert(data));
            DA.SetData(1, log);
        }

        public override Guid ComponentGuid { get { return new Guid("{a7b4bf2c-5fe5-4576-852a-dd7e51750dd3}"); } }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mBeamAtt; } }
        #endregion
    }

    /// <summary>
    /// Hidden earlier solver, kept so saved definitions using its GUID still open. It has no Model
    /// Settings input, so every input index after Save File is one lower than in drariVoSolve.
    /// </summary>
    public class drariVoSolve5_OBSOLETE : valroLixButtonComponentSolveBase
    {
        #region Methods

        public drariVoSolve5_OBSOLETE() : base(valroLix.mPref + "Solver", "ggS", "This component will execute Structural Analysis solution process and query results.  Advisable to have only one solver component per model and manage result extraction using list access in Grasshopper.", valroLix.mGHCat, valroLix.mGHSubCat+"Solver") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        public override string getButtonText() { return "Solve " + ggPluginBasic.mStrModelType; }
        public override string getButtonTextTwo() { return ""; }
        /// <summary>
        /// Input indices are 0 Enabled, 1 Save File, 2 Template File, 3 Close At End, 4 Analysis
        /// Tasks, 5 Result Queries and 6 Export Options.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("Enabled", "E", "Solver Enabled. This overwrites the Button to allow continuous solving", GH_ParamAccess.item, false);
            pManager.AddTextParameter("Save File", "M", "Optional Input for Saving SPACEGASS model. " + valroLixBasic.filePathInfo(ggPluginBasic.mExt), GH_ParamAccess.item);
            pManager.AddTextParameter("Template File", "T", "Existing SPACEGASS file to merge with. If left blank a new file will be opened", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Close At End", "C", "No longer effective, always set to true", GH_ParamAccess.item, true);
            pManager.AddGenericParameter("Analysis Tasks", "A", "Space Gass Analysis Tasks", GH_ParamAccess.list);
            pManager.AddGenericParameter("Result Queries", "Q", "Result Queries", GH_ParamAccess.list);
            pManager.AddGenericParameter("Export Options", "O", "Additional Export Options to be completed during Solve Process", GH_ParamAccess.item);
            // Save File, Template File, Result Queries and Export Options are optional, and
            // Analysis Tasks is required.
            pManager[1].Optional = pManager[2].Optional = pManager[5].Optional = pManager[6].Optional = true;

            // Tasks and queries are flattened into single lists, the same as in drariVoSolve.
            pManager[4].DataMapping = pManager[5].DataMapping = GH_DataMapping.Flatten;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Results", "R", "Results", GH_ParamAccess.tree);
            pManager.AddTextParameter("Log", "L", "Log", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Same flow as drariVoSolve.SolveInstance without the Model Settings step, so the bake
            // options go to solve unchanged apart from what EnsureSettings provides.
            bool closeSpaceGassAfterSolve = true;
            string file = "", templateFile = "", log = "", outputFile = "";

            List<List<Object>> data = new List<List<object>>();

            bool enabled = false;
            if (DA.GetData(0, ref enabled))
                if (enabled)
                    mEnabled = true;
            if (ButtonActivate() || enabled)
            {
                try
                {
                    if (DA.GetData(1, ref file))
                        file = valroLixBasic.filePathWithGhDefault(file, OnPingDocument(), ggPluginBasic.mExt, true);
                    if (DA.GetData(2, ref templateFile) && !templateFile.ToLower().EndsWith(".sg"))
                        throw new Exception("XXX Template File extension should be .sg");
                    DA.GetData(3, ref closeSpaceGassAfterSolve);
                    List<GH_SolverTask> tasks = new List<GH_SolverTask>();
                    DA.GetDataList(4, tasks);
                    List<GH_ResultsExtract> results = new List<GH_ResultsExtract>();
                    DA.GetDataList(5, results);
                    GH_SolveExportOptions exp = new GH_SolveExportOptions();
                    DA.GetData(6, ref exp);
                    valroLixSettingsDocObject comp = valroLixSettingsDocObject.EnsureSettings(this);
                    // The path is resolved as in drariVoSolve: the stored path, then detection,
                    // then an error if it is empty or the file is missing.
                    string path = comp.BakeOptions.ApplicationPath;
                    if (string.IsNullOrEmpty(path))
                        path = Structure.StructureAnalysisModel.DetectSPACEGASSPath();
                    if (string.IsNullOrEmpty(path))
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, ("XXX Application path needs to be set. Use Bake Component to set SPACE GASS application path"));
                        return;
                    }
                    if (!System.IO.File.Exists(path))
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, ("XXX Application path not found.  Use Bake Component to set SPACE GASS application path"));
                        return;
                    }
                    valroLixUtil.solve(path, file, templateFile, comp.BakeOptions, exp.Value, tasks.ConvertAll(x => x.Value), results.ConvertAll(x => x.Value), data, ref log, ref outputFile);
                }
                catch (Exception e)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Error in conducting analysis or extracting result.  Please contact Sam for assistance " + e.Message);
                    // Unlike drariVoSolve, the catch does not write to the Log output, so a failed
                    // run leaves both outputs empty.
                    return;
                }
            }

            DA.SetDataTree(0, GH_ResultsExtract.convert(data));
            DA.SetData(1, log);
        }

        public override Guid ComponentGuid { get { return new Guid("{375A924A-2CD7-45B6-A554-75DC7EE705E1}"); } }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mBeamAtt; } }
        #endregion
    }

    /// <summary>
    /// Hidden older solver based on valroLixSolveBase. It runs only when Enabled is true and has no
    /// button. The application path is taken straight from input 7 and is not checked for existence
    /// before solving.
    /// </summary>
    public class drariVoSolve_SS4_OBSOLETE : valroLixSolveBase
    {
        #region Methods

        public drariVoSolve_SS4_OBSOLETE() : base(valroLix.mPref + "Solver", "ggS", "This component will execute Structural Analysis solution process and query results.  Advisable to have only one solver component per model and manage result extraction using list access in Grasshopper.", valroLix.mGHCat, valroLix.mGHSubCat+"Solver") {}
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        /// <summary>
        /// Here Result Queries comes before Analysis Tasks (indices 4 and 5), and SolveInstance
        /// reads them in that order.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("Enabled", "E", "Solver Enabled", GH_ParamAccess.item, false);
            pManager.AddTextParameter("Model File", "M", "Folder or file name for saved model (file name should end with.sg)", GH_ParamAccess.item, "");
            pManager.AddTextParameter("Template File", "T", "Existing SPACEGASS file to merge with. If left blank a new file will be opened", GH_ParamAccess.item, "");
            pManager.AddBooleanParameter("Close At End", "C", "No longer effective, always set to true", GH_ParamAccess.item, true);
            pManager.AddGenericParameter("Result Queries", "Q", "Result Queries", GH_ParamAccess.list);
            pManager.AddGenericParameter("Analysis Options", "A", "Space Gass Analysis Options", GH_ParamAccess.list);
            pManager[1].Optional = pManager[2].Optional = pManager[5].Optional = true;

            pManager[4].DataMapping = pManager[5].DataMapping = GH_DataMapping.Flatten;
            // Log and Path are added after the Optional and Flatten settings above, so they keep
            // the default mapping.
            pManager.AddBooleanParameter("Log", "L", "Capture Log file", GH_ParamAccess.item, false);
            pManager.AddTextParameter("Path", "P", "Path to SpaceGass Application folder", GH_ParamAccess.item, "C:\\Program Files (x86)\\SPACE GASS 12.85\\sgwin.exe");
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Results", "R", "Results", GH_ParamAccess.tree);
            pManager.AddTextParameter("Log", "L", "Log", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool closeSpaceGassAfterSolve = true;
            bool enabled = false;
            string file = "", templateFile = "", log = "";

            List<List<Object>> data = new List<List<object>>();

            // With Enabled false or unwired the method returns before setting any output, so both
            // outputs stay empty.
            DA.GetData(0, ref enabled);
            if (!enabled)
                return;
            mEnabled = true;

            try
            {
                List<GH_ResultsExtract> results = new List<GH_ResultsExtract>();
                DA.GetData(1, ref file);
                // Both file names may be empty (their default), and a non-empty name must end in
                // .sg in any letter case or the run throws into the catch.
                if (!string.IsNullOrEmpty(file) && !file.ToLower().EndsWith(".sg"))
                    throw new Exception("XXX Model File extension should be .sg");
                DA.GetData(2, ref templateFile);
                if (!string.IsNullOrEmpty(templateFile) && !templateFile.ToLower().EndsWith(".sg"))
                    throw new Exception("XXX Template File extension should be .sg");
                DA.GetData(3, ref closeSpaceGassAfterSolve);
                DA.GetDataList(4, results);
                List<GH_SolverTask> tasks = new List<GH_SolverTask>();
                DA.GetDataList(5, tasks);
                bool enableLog = true;
                DA.GetData(6, ref enableLog);
                // Unwraps each query by hand with the capacity preset to the query count; the
                // tasks are unwrapped with ConvertAll below.
                List<Results.ResultsExtract> request = new List<Structure.Results.ResultsExtract>(results.Count);
                for (int i = 0; i < results.Count; i++)
                    request.Add(results[i].Value);
                string path = "", file2 = "";
                // The application path comes straight from input 7 and is passed to solve as it
                // is.
                DA.GetData(7, ref path);
                // This variant has no Export Options input, so the export options are built here
                // from fixed arguments.
                Structure.SpaceGass.SGSolveExportOptions exp = new Structure.SpaceGass.SGSolveExportOptions("", "", new Structure.SpaceGass.SGResultsOptions(), true);
                valroLixSettingsDocObject comp = valroLixSettingsDocObject.EnsureSettings(this);
                // file2 receives the output file name from solve.
                valroLixUtil.solve(path, file, templateFile, comp.BakeOptions, exp, tasks.ConvertAll(x => x.Value), request, data, ref log, ref file2);
            }
            catch (Exception e)
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Error in conducting analysis or extracting result.  Please contact Sam for assistance " + e.Message);
                return;
            }

            DA.SetDataTree(0, GH_ResultsExtract.convert(data));
            DA.SetData(1, log);
        }

        public override Guid ComponentGuid { get { return new Guid("{FDD22E1B-D72E-463B-82E4-2FD9538ADD88}"); } }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mBeamAtt; } }
        #endregion
    }
}
