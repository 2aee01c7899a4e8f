/*
 * Queries results from an exported .txt results file on every solve, with no Enabled input and no
 * button. Each solve reads the path and checks its suffix and that the file exists. It then sets
 * mEnabled, reads the flattened queries and passes them to valroLixUtil.queryResultFile, which
 * fills objs. objs is turned into the output tree. Any exception is reported as an error and no
 * output is set.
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
    public class drariVoQueryFromFileSS_OBSOLETTE : valroLixSolveBase
    {
        public drariVoQueryFromFileSS_OBSOLETTE()
          : base(valroLix.mPref + "QueryFromFileTxt", "ggQT", "This component will Query result from an Exported SpaceGass Result txt file.",
          valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        {
        }
        /// <summary>
        /// Hidden from the toolbar; saved definitions still load it through its GUID.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.hidden;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Results File", "M", "Path to Results file already Run (file name should end with .txt)", GH_ParamAccess.item);
            pManager.AddGenericParameter("Result Queries", "Q", "Result Queries", GH_ParamAccess.list);
            // Flatten lets one solve take queries from every branch at once.
            pManager[1].DataMapping = GH_DataMapping.Flatten;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Results", "R", "Results", GH_ParamAccess.tree);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<List<object>> objs = new List<List<object>>();
            string log = null;
            try
            {
                List<GH_ResultsExtract> queries = new List<GH_ResultsExtract>();
                string path = "";
                // With no path, nothing is queried and an empty tree is still written to output 0.
                if (DA.GetData(0, ref path))
                {
                    // For example, "out.Txt" passes this check, while "out.csv" throws.
                    if (!string.IsNullOrEmpty(path.TrimEnd()) && !path.ToLower().EndsWith(".txt"))
                        throw new Exception("XXX Result File extension should be .txt");
                    if (!File.Exists(path))
                        throw new Exception("XXX Result File does not exist");
                    // mEnabled is set only after both file checks pass, so a bad path leaves it
                    // unchanged.
                    mEnabled = true;
                    DA.GetDataList(1, queries);
                    List<ResultsExtract> analysis = new List<ResultsExtract>(queries.Count);
                    for (int i = 0; i < queries.Count; i++)
                        analysis.Add(queries[i].Value);
                    // queryResultFile reads the file again on each solve, because this component
                    // stores nothing between runs.
                    valroLixUtil.queryResultFile(path, analysis, objs, ref log);
                }
            }
            catch (Exception e)
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Error in conducting analysis or extracting result.  Please contact Sam for assistance "
                    + e.Message);
                // The early return keeps a partly filled objs from reaching the output.
                return;
            }
            GH_Structure<IGH_Goo> res = new GH_Structure<IGH_Goo>();
            // Converts each inner list of objs into part of the output tree.
            DA.SetDataTree(0, GH_ResultsExtract.convert(objs));
        }
        public override Guid ComponentGuid => new Guid("{ACBF27FE-660B-4B10-A60C-93FD02140649}");
        protected override System.Drawing.Bitmap Icon => valroLix.mBeamAtt;
    }
}
