/*
 * Runs the full structural analysis through valroLixUtil.solve and extracts the queried results,
 * returning a result tree and a log. Apart from the defaults for Enabled and the application path,
 * its inputs and its call to solve match drariVoSolveSS3_OBSOLETE. Here Enabled defaults to false,
 * so a run needs an explicit true. The bake settings come from the static BakeUI fields at solve
 * time. Hidden exposure keeps it off the toolbar, and its GUID lets saved definitions load it.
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
    public class drariVoSolveSS_OBSOLETE : valroLixSolveBase
    {
        public drariVoSolveSS_OBSOLETE()
          : base(valroLix.mPref + "Solver", "ggS", "This component will execute Structural Analysis solution process and query results.  Advisable to have only one solver component per model and manage result extraction using list access in Grasshopper.",
          valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        {
        }
        public override GH_Exposure Exposure => GH_Exposure.hidden;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Unlike drariVoSolveSS3_OBSOLETE, the default is false, so the solver does nothing
            // until Enabled is set true.
            pManager.AddBooleanParameter("Enabled", "E", "Solver Enabled", GH_ParamAccess.item, false);
            pManager.AddGenericParameter("Result Queries", "Q", "Result Queries", GH_ParamAccess.list);
            // Optional queries let a solve run with an empty extraction list.
            pManager[1].Optional = true;
            pManager[1].DataMapping = GH_DataMapping.Flatten;
            // Read into textOnlyReport and passed to solve.
            pManager.AddBooleanParameter("Log", "L", "Capture Log file", GH_ParamAccess.item, false);
            // The default executable path used when input 3 is unwired; it is passed to solve as
            // localFolder.
            pManager.AddTextParameter("Path", "P", "Path to SpaceGass Application folder", GH_ParamAccess.item, @"C:\Program Files (x86)\SPACE GASS 12\sgwin.exe");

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
            // Returns with no outputs set while disabled.
            if (!enabled)
                return;
            // mEnabled is set only after the Enabled check passes.
            mEnabled = true;
            try
            {
                // Always true, because no input changes it.
                bool closeAtEnd = true;
                List<string> analysis = new List<string>();
                List<string> classDesign = new List<string>();
                List<string> Research = new List<string>();
                List<string> cDesign = new List<string>();
                List<GH_ResultsExtract> queries = new List<GH_ResultsExtract>();
                bool textOnlyReport = false;
                DA.GetDataList(1, queries);
                DA.GetData(2, ref textOnlyReport);
                List<ResultsExtract> results = new List<ResultsExtract>(queries.Count);
                for (int i = 0; i < queries.Count; i++)
                    results.Add(queries[i].Value);
                string localFolder = "";
                string paths = "";
                DA.GetData(3, ref localFolder);
                // solve fills objs in place and returns the log. The BakeUI flags are read from
                // shared static state at this moment.
                log = valroLixUtil.solve(localFolder, closeAtEnd, true, BakeUI.mBakeAll, BakeUI.mSecProps, BakeUI.mClipboard, results, objs, false, textOnlyReport, ref paths);
            }
            catch (Exception e)
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Error in conducting analysis or extracting result.  Please contact Sam for assistance "
                    + e.Message);
                // Returning here leaves both outputs empty after a failure.
                return;
            }
            GH_Structure<IGH_Goo> res = new GH_Structure<IGH_Goo>();
            // The inner lists of objs become the output tree through GH_ResultsExtract.convert.
            DA.SetDataTree(0, GH_ResultsExtract.convert(objs));
            // The log string is set directly and Grasshopper wraps it for the text output.
            DA.SetData(1, log);
        }
        public override Guid ComponentGuid => new Guid("{D69BF19B-075C-433F-890F-875F52B23A6D}");
        protected override System.Drawing.Bitmap Icon => valroLix.mBeamAtt;
    }
}
