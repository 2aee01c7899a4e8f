/*
 * Opens an existing .sg model that already holds results and extracts the requested result
 * queries, returning a result tree and a log. Unlike the button components, it runs only while
 * Enabled on input 0 is true, and then it sets mEnabled. It gathers the model path, the flattened
 * queries, the result options, the export folder, the report path and the application path. It
 * bundles the export settings into SGSolveExportOptions and calls valroLixUtil.query, which fills
 * objs and returns log text. Then objs is turned into a data tree through
 * GH_ResultsExtract.convert.
 */
using System;
using Grasshopper.Kernel;
using ZenviNia.Structure;
using System.Drawing;
using Rhino.Geometry;
using System.Collections.Generic;
using ZenviNia.Structure.SpaceGass;
using ZenviNia.Structure.Karamba;
using ZenviNia.Structure.Results;
using ZenviNia.Forms;
using Rhino.Display;
using Rhino;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using System.IO;

namespace ZenviNia.GH.Structure
{
    public class drariVoQuery : valroLixButtonComponentSolveBase
    {
        public drariVoQuery()
          : base(valroLix.mPref + "Query", "ggQ", "This component will open and then Query an existing Structural Analysis Model which already has results avaliable.  Advisable to have only one solver component per model and manage result extraction using list access in Grasshopper.",
          valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        {
        }
        public override GH_Exposure Exposure => GH_Exposure.secondary;
        public override string getButtonText()
        {
            // The caption is built from ggPluginBasic.mStrModelType, so it follows whatever model
            // type that static holds.
            return "Query " + ggPluginBasic.mStrModelType;
        }
        public override string getButtonTextTwo()
        {
            // An empty second caption.
            return "";
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("Enabled", "E", "Solver Enabled", GH_ParamAccess.item, false);
            pManager.AddTextParameter("Existing Model File", "M", "Save Model with Results already Run(file name should end with.sg)", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Close At End", "C", "No longer effictive, always set to true", GH_ParamAccess.item, true);
            pManager.AddGenericParameter("Result Queries", "Q", "Result Queries", GH_ParamAccess.list);
            pManager.AddGenericParameter("Result Options", "A", "Space Gass Result Options", GH_ParamAccess.item);
            // Input 5 shares nickname "E" with Enabled.
            pManager.AddTextParameter("Export Excel", "E", "Optional path to folder to export the model to an excel file with Results", GH_ParamAccess.item, "");
            pManager.AddTextParameter("Save Report", "R", "Optional path to save .txt report file to", GH_ParamAccess.item, "");
            // This default executable path is what input 7 supplies when it is left unwired.
            pManager.AddTextParameter("Path", "P", "Path to SpaceGass Application folder", GH_ParamAccess.item, @"C:\Program Files (x86)\SPACE GASS 12.85\sgwin.exe");
            // Inputs 2, 5 and 7 may be empty. Input 6 has a default of "", so it still supplies a
            // value.
            pManager[2].Optional = pManager[7].Optional = pManager[5].Optional = true;
            // Flatten merges every branch of queries into one list, so a single solve handles all
            // of them instead of one solve per branch.
            pManager[3].DataMapping = GH_DataMapping.Flatten;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Results", "R", "Results", GH_ParamAccess.tree);
            pManager.AddTextParameter("Log", "L", "Log", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool closeAtEnd = true;
            bool enabled = false;
            string path = "";
            string excel = "", report = "";
            List<List<object>> objs = new List<List<object>>();
            string log = "";
            DA.GetData(0, ref enabled);
            // Returns without setting either output when disabled, so downstream components
            // receive no data.
            if (!enabled)
                return;
            mEnabled = true;
            try
            {
                List<GH_ResultsExtract> queries = new List<GH_ResultsExtract>();
                // With no path, the block is skipped and the code after the try still outputs an
                // empty tree and an empty log.
                bool count = DA.GetData(1, ref path);
                if (count)
                {
                    // Only a case-insensitive .sg suffix is accepted; "Frame.SG" passes. This
                    // component does not check that the file exists.
                    if (!string.IsNullOrEmpty(path.TrimEnd()) && !path.ToLower().EndsWith(".sg"))
                        throw new Exception("XXX Model File extension should be .sg");
                    count = DA.GetData(2, ref closeAtEnd);
                    DA.GetDataList(3, queries);
                    GH_ResultOptions resultOptions = new GH_ResultOptions();
                    DA.GetData(4, ref resultOptions);
                    // Unwraps each goo into a plain ResultsExtract, keeping the order of the
                    // flattened input list.
                    List<ResultsExtract> results = new List<ResultsExtract>(queries.Count);
                    for (int i = 0; i < queries.Count; i++)
                        results.Add(queries[i].Value);
                    string localFolder = "";
                    DA.GetData(7, ref localFolder);
                    DA.GetData(5, ref excel);
                    DA.GetData(6, ref report);
                    // The export folder and report path are "" when their inputs use their
                    // defaults; the result options come from input 4 or from a fresh wrapper.
                    SGSolveExportOptions options = new SGSolveExportOptions(excel, report, resultOptions.Value, true);
                    // query fills objs in place and returns the log that goes to output 1.
                    log = valroLixUtil.query(localFolder, path, options, results, objs);
                }
            }
            catch (Exception e)
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Error in conducting analysis or extracting result.  Please contact Sam for assistance "
                    + e.Message);
                // Returning here skips both outputs, so a failed query leaves no results and no
                // log.
                return;
            }
            GH_Structure<IGH_Goo> res = new GH_Structure<IGH_Goo>();
            // Each inner list of objs becomes part of the output tree through
            // GH_ResultsExtract.convert.
            DA.SetDataTree(0, GH_ResultsExtract.convert(objs));
            DA.SetData(1, log);
        }
        public override Guid ComponentGuid => new Guid("{A35CC329-076A-49CD-A2F5-CDB4D1B0430F}");
        protected override System.Drawing.Bitmap Icon => valroLix.mBeamAtt;
    }
}
