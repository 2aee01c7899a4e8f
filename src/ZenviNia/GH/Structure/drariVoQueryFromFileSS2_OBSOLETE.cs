/*
 * Queries results straight from an exported .txt results file on each run, without building a
 * stored database. A run happens when Enabled on input 2 is true or the base class's button
 * reports activation. The run checks the path, unwraps the flattened queries and passes them to
 * valroLixUtil.queryResultFile. That call fills objs, which is then converted into the output
 * tree. Hidden exposure keeps it off the toolbar, and its GUID still lets saved definitions load
 * it.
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
    public class drariVoQueryFromFileSS2_OBSOLETE : valroLixButtonComponentSolveBase
    {
        public drariVoQueryFromFileSS2_OBSOLETE()
          : base(valroLix.mPref + "QueryFromFileTxt", "ggQT", "This component will Query result from an Exported SpaceGass Result txt file. You can have as many of these components as you like on the Canvas although each will read the file each time.",
          valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        {
        }
        public override GH_Exposure Exposure => GH_Exposure.hidden;
        public override string getButtonText()
        {
            // Caption for the run button checked by ButtonActivate.
            return "Run Query";
        }
        public override string getButtonTextTwo()
        {
            // The second button caption is left empty.
            return "";
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Results File", "M", "Path to Results file already Run (file name should end with .txt)", GH_ParamAccess.item);
            pManager.AddGenericParameter("Result Queries", "Q", "Result Queries", GH_ParamAccess.list);
            pManager.AddBooleanParameter("Enabled", "E", "Overrides the Run Button to provide continuous result reading", GH_ParamAccess.item, false);
            // Flatten feeds all query branches into one list for a single run.
            pManager[1].DataMapping = GH_DataMapping.Flatten;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Results", "R", "Results", GH_ParamAccess.tree);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool enabled = false;
            List<List<object>> objs = new List<List<object>>();
            string log = null;
            // mEnabled is set only when the input was read and is true, so a run triggered by the
            // button alone leaves it as it was.
            if (DA.GetData(2, ref enabled) && enabled)
                mEnabled = true;
            // If neither trigger is present, output 0 is not set at all.
            if (enabled || ButtonActivate())
            {
                try
                {
                    List<GH_ResultsExtract> queries = new List<GH_ResultsExtract>();
                    string path = "";
                    if (DA.GetData(0, ref path))
                    {
                        // Case-insensitive check of the .txt suffix; a blank path falls through to
                        // the existence check and fails there.
                        if (!string.IsNullOrEmpty(path.TrimEnd()) && !path.ToLower().EndsWith(".txt"))
                            throw new Exception("XXX Result File extension should be .txt");
                        if (!File.Exists(path))
                            throw new Exception("XXX Result File does not exist");
                        // Queries are read only after the file checks pass, so a bad path never
                        // touches them.
                        DA.GetDataList(1, queries);
                        List<ResultsExtract> analysis = new List<ResultsExtract>(queries.Count);
                        for (int i = 0; i < queries.Count; i++)
                            analysis.Add(queries[i].Value);
                        // The whole file is read again on every run, and objs is filled in place.
                        valroLixUtil.queryResultFile(path, analysis, objs, ref log);
                    }
                }
                catch (Exception e)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Error in conducting analysis or extracting result.  Please contact Sam for assistance "
                        + e.Message);
                    // Returns before output 0 is set, so an error leaves no results.
                    return;
                }
                GH_Structure<IGH_Goo> res = new GH_Structure<IGH_Goo>();
                // The converted tree goes out only in the triggered branch.
                DA.SetDataTree(0, GH_ResultsExtract.convert(objs));
            }
        }
        public override Guid ComponentGuid => new Guid("{435B2E45-1531-4399-9205-CEC45EF546C0}");
        protected override System.Drawing.Bitmap Icon => valroLix.mBeamAtt;
    }
}
