/*
 * Runs result queries against a store already built by drariVoCreateResultDBSFromFileTXT, instead
 * of reading a file, so several query components can share one import. A run happens when Enabled
 * on input 2 is true or the base class's button reports activation. It unwraps the store and the
 * flattened queries and calls valroLixUtil.queryResultFromStoreDB, which fills objs in place. objs
 * is then converted into the output tree. Errors are reported on the component and leave the
 * output unset.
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
    public class drariVoQueryResultDB : valroLixButtonComponentNonSolve
    {
        public drariVoQueryResultDB()
          : base(valroLix.mPref + "QueryFromResultDB", "ggQRDB", "Query result from an imported SpaceGass Result Database. You can have as many of these components as you like. The Database store from file component is required to import the DB",
          valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        {
        }
        public override GH_Exposure Exposure => GH_Exposure.secondary;
        public override string getButtonText()
        {
            // Caption for the button read through ButtonActivate.
            return "Run Query";
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // This input expects the GH_ResultDBStore placed on output 0 of the create-database
            // component.
            pManager.AddGenericParameter("Results DB", "R", "Results Store Database. Use the Results Database from .txt file component to create the DB", GH_ParamAccess.item);
            pManager.AddGenericParameter("Result Queries", "Q", "Result Queries", GH_ParamAccess.list);
            pManager.AddBooleanParameter("Enabled", "E", "Overrides the Run Button to provide continuous result reading", GH_ParamAccess.item, false);
            // Flatten gathers queries from all branches into one list.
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
            // The result is ignored because Enabled defaults to false.
            DA.GetData(2, ref enabled);
            if (enabled || ButtonActivate())
            {
                try
                {
                    List<GH_ResultsExtract> queries = new List<GH_ResultsExtract>();
                    // A placeholder wrapper that GetData replaces with the incoming store when
                    // input 0 has data.
                    GH_ResultDBStore result = new GH_ResultDBStore();
                    // With no store wired, no query runs and an empty tree is still output.
                    if (DA.GetData(0, ref result))
                    {
                        DA.GetDataList(1, queries);
                        List<ResultsExtract> analysis = new List<ResultsExtract>(queries.Count);
                        for (int i = 0; i < queries.Count; i++)
                            analysis.Add(queries[i].Value);
                        // result.Value is the SGResultsStore built earlier, so no file is read
                        // here.
                        valroLixUtil.queryResultFromStoreDB(result.Value, analysis, objs, ref log);
                    }
                }
                catch (Exception e)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Error in conducting analysis or extracting result.  Please contact Sam for assistance "
                        + e.Message);
                    // Returns before the output is set, so a failed query gives no partial
                    // results.
                    return;
                }
                GH_Structure<IGH_Goo> res = new GH_Structure<IGH_Goo>();
                // Output is written only in the triggered branch.
                DA.SetDataTree(0, GH_ResultsExtract.convert(objs));
            }
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            // Only forwards to the base serializer.
            return base.Write(writer);
        }
        /// <summary>
        /// Fixed id that Grasshopper uses to match this component in saved files.
        /// </summary>
        public override Guid ComponentGuid => new Guid("{18629C68-AFB9-465A-8581-79E7FA7FA015}");
        protected override System.Drawing.Bitmap Icon => valroLix.mBeamAtt;
    }
}
