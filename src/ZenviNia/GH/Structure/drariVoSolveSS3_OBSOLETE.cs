/*
 * Runs the full structural analysis through valroLixUtil.solve and extracts the queried results,
 * returning a result tree and a log. It takes no model path of its own. The bake settings come
 * from the static BakeUI fields at the moment of the solve, so changing them elsewhere affects the
 * next run. Enabled defaults to true here, so it solves as soon as inputs change unless it is
 * switched off. Hidden exposure keeps it off the toolbar.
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

namespace ZenviNia.GH.Structure
{
    public class drariVoSolveSS3_OBSOLETE : valroLixSolveBase
    {
        public drariVoSolveSS3_OBSOLETE()
          : base(valroLix.mPref + "Solver", "ggS", "This component will execute Structural Analysis solution process and query results.  Advisable to have only one solver component per model and manage result extraction using list access in Grasshopper.",
          valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        {
        }
        public override GH_Exposure Exposure => GH_Exposure.hidden;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // A default of true means an unwired Enabled input still lets the solver run.
            pManager.AddBooleanParameter("Enabled", "E", "Solver Enabled", GH_ParamAccess.item, true);
            pManager.AddGenericParameter("Result Queries", "Q", "Result Queries", GH_ParamAccess.list);
            // Queries are optional; with none, an empty list goes to solve.
            pManager[1].Optional = true;
            pManager[1].DataMapping = GH_DataMapping.Flatten;
            // This boolean is read into textOnlyreport and passed to solve in that position.
            pManager.AddBooleanParameter("Log", "L", "Capture Log file", GH_ParamAccess.item, false);
            // The value of this input is read into localFolder and becomes the first argument to
            // solve.
            pManager.AddTextParameter("Path", "P", "Path to SpaceGass Application folder", GH_ParamAccess.item, @"C:\Program Files (x86)\SPACE GASS\Exe\sgwin.exe");

        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Results", "R", "Results", GH_ParamAccess.tree);
            pManager.AddTextParameter("Log", "L", "Log", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool enabled = false;
            List<List<object>> objs = new List<List<object>>();
            string log = "";
            DA.GetData(0, ref enabled);
            // Disabled runs return before any output is set.
            if (!enabled)
                return;
            // mEnabled is set only once Enabled passes.
            mEnabled = true;
            try
            {
                // closeAtEnd is fixed to true because no input feeds it.
                bool closeAtEnd = true;
                List<string> analysis = new List<string>();
                List<string> classDesign = new List<string>();
                List<string> Research = new List<string>();
                List<string> cDesign = new List<string>();
                List<GH_ResultsExtract> queries = new List<GH_ResultsExtract>();
                bool textOnlyreport = false;
                DA.GetDataList(1, queries);
                DA.GetData(2, ref textOnlyreport);
                List<ResultsExtract> results = new List<ResultsExtract>(queries.Count);
                for (int i = 0; i < queries.Count; i++)
                    results.Add(queries[i].Value);
                string localFolder = "";
                string paths = "";
                DA.GetData(3, ref localFolder);
                // Arguments go in this order: app path, closeAtEnd, true, the three BakeUI
                // statics, queries, objs to fill, false, textOnlyreport and paths by ref. solve
                // returns the log text.
                log = valroLixUtil.solve(localFolder, closeAtEnd, true, BakeUI.mBakeAll, BakeUI.mSecProps, BakeUI.mClipboard, results, objs, false, textOnlyreport, ref paths);
            }
            catch (Exception e)
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Error in conducting analysis or extracting result.  Please contact Sam for assistance "
                    + e.Message);
                // An error skips both outputs.
                return;
            }
            GH_Structure<IGH_Goo> res = new GH_Structure<IGH_Goo>();
            DA.SetDataTree(0, GH_ResultsExtract.convert(objs));
            // Output 1 gets the log wrapped in GH_String.
            DA.SetData(1, new GH_String(log));
        }
        public override Guid ComponentGuid => new Guid("{72F028ED-24D0-4ba9-81B9-45EC69EE45A7}");
        protected override System.Drawing.Bitmap Icon => valroLix.mBeamAtt;
    }
}
