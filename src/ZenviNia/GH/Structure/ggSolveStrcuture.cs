/*
 * Holds the solver and result-query components. Query components turn node wrappers and case
 * inputs into GH_ResultsExtract objects, one per case. These objects feed the solver's Result
 * Queries input, which collects them into ResultsExtract values and passes them to
 * valroLixUtil.solve along with the application path, the bake settings and the log flag. The
 * solver outputs a tree converted from the list given to solve, plus the returned log text. The
 * decompose components sit after the solver and unpack a global reaction result or a 1d element
 * result set into separate outputs.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure;
using ZenviNia.Structure.Results;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Grasshopper.Kernel.Types.Transforms;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Runs the analysis through valroLixUtil.solve and outputs the results of the incoming queries
    /// along with the log text.
    /// </summary>
    public class ggSolveSS2_OBSOLETE : valroLixSolveBase
	{
		/// <summary>
		/// Hidden exposure keeps this component off the toolbar panels.
		/// </summary>
		public override GH_Exposure Exposure => GH_Exposure.hidden;

		public ggSolveSS2_OBSOLETE() : base(valroLix.mPref + "Solver", "ggS",
            "This component will execute Structural Analysis solution process and query results.  " + 
            "Advisable to have only one solver component per model and manage result extraction using list access in Grasshopper.", valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        {
		}

		protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Result Queries", "Q", "Result Queries", GH_ParamAccess.list);
            // The queries input is optional, so the solver can run with an empty query list.
            pManager[0].Optional = true;
            // Flatten mapping merges any tree of queries into one list, so all queries reach a
            // single solve call instead of one call per branch.
            pManager[0].DataMapping = GH_DataMapping.Flatten;
            pManager.AddBooleanParameter("Log", "L", "Capture Log file", GH_ParamAccess.item, false);
            // The path input defaults to drariVo.mAppPath; the same value is used again as the
            // fallback inside SolveInstance.
            pManager.AddTextParameter("Path", "P", "Path to SpaceGass Application folder", GH_ParamAccess.item, drariVo.mAppPath);
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Results", "R", "Results", GH_ParamAccess.list);
            pManager.AddTextParameter("Log", "L", "Log", GH_ParamAccess.item);
        }
		protected override void SolveInstance(IGH_DataAccess DA)
		{
            // Declared outside the try block because it is read after the try to build the results
            // output.
            List<List<object>> lError = new List<List<object>>();
            string sLog = "";
            try
            {

                // The run flag is fixed to true here and passed as the second argument to solve.
                GH_Boolean GHrunOPS = new GH_Boolean(true);
                List<GH_ResultsExtract> lQuery = new List<GH_ResultsExtract>();
                // The return value is ignored, so with no queries connected the list stays empty
                // and the solve still runs.
                DA.GetDataList(0, lQuery);
                GH_Boolean bLog = null;
                DA.GetData(1, ref bLog);
                List<ResultsExtract> queries = new List<ResultsExtract>(lQuery.Count);
                // Each wrapper is unwrapped to its ResultsExtract value, keeping the input order.
                for (int i = 0; i < lQuery.Count; i++)
                    queries.Add(lQuery[i].Value);
                // Called with the component's owning document, ahead of the solve.
                valroLixSettingsDocObject.EnsureSettings(OnPingDocument());
                // The path is preset to the default so that, if the input provides nothing, the
                // default application path is used.
                GH_String path = new GH_String(drariVo.mAppPath);
                DA.GetData(2, ref path);
                string sSave = "";
                // The bake settings come from static fields on Forms.BakeUI, so every solver
                // instance reads the same values. The list lError is filled by solve and later
                // becomes the results output, and the returned string becomes the log output.
                sLog = valroLixUtil.solve(path.Value, GHrunOPS.Value, true, Forms.BakeUI.mBakeAll, Forms.BakeUI.mSecProps, Forms.BakeUI.mClipboard, queries, lError, false, bLog.Value, ref sSave);
            }
            catch (Exception err)
            {
                // Any exception from gathering inputs or solving is reported with its message.
                // Returning here leaves both outputs unset.
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Error in conducting analysis or extracting result.  Please contact Sam for assistance " + err.Message);
                return;
            }

            // GH_ResultsExtract.convert turns the nested lists that solve filled into the tree set
            // on the results output.
            DA.SetDataTree(0, GH_ResultsExtract.convert(lError));

            DA.SetData(1, new GH_String(sLog));
		}
        /// <summary>
        /// Only defers to the base writer, so no extra component state is stored in the file.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }
		public override Guid ComponentGuid
		{
			get { return new Guid("{b5937487-823f-4821-9257-3d327bc16746}"); }
		}
		protected override System.Drawing.Bitmap Icon => valroLix.mBeamAtt;
	}
    public class ggQueryNodeDisp : GH_Component
    {
        public override GH_Exposure Exposure => GH_Exposure.quinary;

        public ggQueryNodeDisp() : base(valroLix.mPref + "QueryNodeDisplacements", "ggQNodeDisp", "Query Node Displacements", valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        {
        }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Nodes", "N", "Nodes", GH_ParamAccess.list);
            // Nodes are flattened so that every node from every branch lands in one query per
            // case.
            pManager[0].DataMapping = GH_DataMapping.Flatten;
            pManager.AddGenericParameter("Case", "C", "Analysis Case, Load Case or Combination", GH_ParamAccess.list);
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Result Query", "Q", "Result Query", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<GH_Node> lN = new List<GH_Node>();
            // Both inputs must provide data; if either is missing, the component outputs nothing.
            if (DA.GetDataList(0, lN))
            {
                List<IGH_ComboCandidate> lIG = new List<IGH_ComboCandidate>();

                if (DA.GetDataList(1, lIG))
                {
                    // Only node IDs go into the query, so the node wrappers themselves are not
                    // kept.
                    List<int> lN2 = new List<int>(lN.Count);
                    for (int i = 0; i < lN.Count; i++)
                        lN2.Add(lN[i].Value.ID);

                    List<GH_ResultsExtract> res = new List<GH_ResultsExtract>(lIG.Count);
                    // One query is built per case, and each query covers all the nodes. For
                    // example, 3 nodes and 2 cases give 2 queries that each hold the same 3 IDs.
                    for (int i = 0; i < lIG.Count; i++)
                        res.Add(new GH_ResultsExtract(valroLixUtil.createResultNodeDisp(lN2, lIG[i].ID)));

                    DA.SetDataList(0, res);
                }
            }
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("{d325b810-2d98-4481-b9fd-bfa6209c75e4}"); }
        }
        protected override System.Drawing.Bitmap Icon => ZenviNia.Properties.Resources.NodeAttribute;

    }
    public class ggQueryNodeReactF : GH_Component
    {
        public override GH_Exposure Exposure => GH_Exposure.quinary;

        public ggQueryNodeReactF() : base(valroLix.mPref + "QueryNodeReactionForce", "ggQNodeReactF", "Query Node Reaction Force", valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        {
        }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Nodes", "N", "Nodes", GH_ParamAccess.list);
            pManager[0].DataMapping = GH_DataMapping.Flatten;
            pManager.AddGenericParameter("Case", "C", "Analysis Case, Load Case or Combination", GH_ParamAccess.list);
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Result Query", "Q", "Result Query", GH_ParamAccess.list);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<GH_Node> lN = new List<GH_Node>();
            if (DA.GetDataList(0, lN))
            {
                List<IGH_ComboCandidate> lIG = new List<IGH_ComboCandidate>();

                if (DA.GetDataList(1, lIG))
                {
                    // ConvertAll yields the same ID list as the explicit loop in the displacement
                    // query.
                    List<int> lN2 = lN.ConvertAll(x => x.Value.ID);
                    List<GH_ResultsExtract> res = new List<GH_ResultsExtract>(lIG.Count);
                    for (int i = 0; i < lIG.Count; i++)
                        res.Add(new GH_ResultsExtract(valroLixUtil.createResultNodeReactionF(lN2, lIG[i].ID)));

                    DA.SetDataList(0, res);
                }
            }
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("{e1e71387-73cf-4fb8-9a9e-44603bb9fe4d}"); }
        }
        protected override System.Drawing.Bitmap Icon => ZenviNia.Properties.Resources.NodeAttribute;
    }
    public class ggQueryGlobalReaction : GH_Component
    {
        public override GH_Exposure Exposure => GH_Exposure.quinary;

        public ggQueryGlobalReaction() : base(valroLix.mPref + "QueryGlobalReaction", "ggQGlobalReact", "Query Global Reaction", valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        {
        }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // Item access means one global reaction query is produced for each case item that
            // Grasshopper feeds in.
            pManager.AddGenericParameter("Case", "C", "Load Case", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Result Query", "Q", "Result Query", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_ComboCandidate HGcase = null;
            // The query needs only the case ID, with no nodes, because it asks for the reaction of
            // the whole model.
            if (DA.GetData<IGH_ComboCandidate>(0, ref HGcase))
                DA.SetData(0, new GH_ResultsExtract(valroLixUtil.createResultGlobalReaction(HGcase.ID)));
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("4cebf7e8-7f1b-4ca8-8cdc-2006e51825c5"); }
        }
        protected override System.Drawing.Bitmap Icon => ZenviNia.Properties.Resources.NodeAttribute;
    }
    public class ggResultGlobalReactionDecompose : GH_Component
    {
        public override GH_Exposure Exposure => GH_Exposure.septenary;

        public ggResultGlobalReactionDecompose() : base(valroLix.mPref + "DecomposeResultGlobalReaction", "ggRDGlobReact", " Decompose Global Reaction Result", valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        {
        }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Result Set", "R", "Global Reaction Result Set", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter("Case", "C", "Case", GH_ParamAccess.item);
            pManager.AddNumberParameter("ForceX", "X", "Force Reaction X", GH_ParamAccess.item);
            pManager.AddNumberParameter("ForceY", "Y", "Force Reaction Y", GH_ParamAccess.item);
            pManager.AddNumberParameter("ForceZ", "Z", "Force Reaction Z", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_ResultBaseReaction grs = null;
            if (DA.GetData(0, ref grs))
            {
                // The case text and the three force components are read directly from the result
                // and sent to separate outputs.
                ResultBaseReaction rs = grs.Value;

                DA.SetData(0, rs.mCase);
                DA.SetData(1, rs.RX);
                DA.SetData(2, rs.RY);
                DA.SetData(3, rs.RZ);
            }
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("d610e05a-7deb-4185-9d3a-1b8d137da72d"); }
        }
        protected override System.Drawing.Bitmap Icon => ZenviNia.Properties.Resources.NodeAttribute;
    }
    public class ggQueryNodeReactM : GH_Component
    {
        public override GH_Exposure Exposure => GH_Exposure.quinary;

		public ggQueryNodeReactM() : base(valroLix.mPref + "QueryNodeReactionMoment", "ggQNodeReactM", "Query Node Reaction Moment", valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        {
        }
		protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Nodes", "N", "Nodes", GH_ParamAccess.list);
            pManager[0].DataMapping = GH_DataMapping.Flatten;
            pManager.AddGenericParameter("Case", "C", "Analysis Case, Load Case or Combination", GH_ParamAccess.list);
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Result Query", "Q", "Result Query", GH_ParamAccess.list);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
		{
            List<GH_Node> lN = new List<GH_Node>();
            if (DA.GetDataList(0, lN))
            {
                List<IGH_ComboCandidate> lIG = new List<IGH_ComboCandidate>();
                if (DA.GetDataList(1, lIG))
                {
                    // The node IDs are gathered the same way as in the reaction-force query, and
                    // only the factory call differs.
                    List<int> lN2 = lN.ConvertAll(x => x.Value.ID);
                    List<GH_ResultsExtract> res = new List<GH_ResultsExtract>(lIG.Count);
                    for (int i = 0; i < lIG.Count; i++)
                        res.Add(new GH_ResultsExtract(valroLixUtil.createResultNodeReactionM(lN2, lIG[i].ID)));

                    DA.SetDataList(0, res);
                }
            }
		}
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }
		public override Guid ComponentGuid
		{
			get { return new Guid("{818a1d2c-79de-46ff-835c-f08e8513d223}"); }
		}
		protected override System.Drawing.Bitmap Icon => ZenviNia.Properties.Resources.NodeAttribute;
    }
    public class ggResult1dDecompose : GH_Component
    {
        public override GH_Exposure Exposure => GH_Exposure.septenary;

        /// <summary>
        /// The component name includes valroLix.mLabelBeam, so its displayed label follows that
        /// shared setting.
        /// </summary>
        public ggResult1dDecompose() : base(valroLix.mPref + "DecomposeResultSet" + valroLix.mLabelBeam + "Force", "ggRD1dSet", "Decomposes 1d Element Result Set", valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        {
        }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Results Set", "R", "1d Elements Result Set", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddIntegerParameter("Element IDs", "I", "Element IDs", GH_ParamAccess.list);
            pManager.AddTextParameter("Case", "C", "Case", GH_ParamAccess.list);
            pManager.AddTextParameter("Result", "R", "Result", GH_ParamAccess.list);
            pManager.AddTextParameter("Unit", "U", "Unit", GH_ParamAccess.list);
            // Position and Values are tree outputs, so each element's list can be kept in its own
            // branch.
            pManager.AddIntegerParameter("Pos", "P", "Position, Start and End node", GH_ParamAccess.tree);
            pManager.AddNumberParameter("Values", "V", "Values", GH_ParamAccess.tree);
            pManager.AddNumberParameter("Max", "M", "Max", GH_ParamAccess.item);
            pManager.AddNumberParameter("Min", "M", "Min", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_ResultSet1dElements grs = null;
            if (DA.GetData(0, ref grs))
            {
                ResultSet1dElements rs = grs.Value;
                // Element IDs go out as a list in the order stored in the result set.
                DA.SetDataList(0, rs.mIDs);
                // Case, result name and unit are single strings, but their outputs use list
                // access, so each is wrapped in a one-item list.
                DA.SetDataList(1, new List<GH_String>() { new GH_String(rs.mCase) });
                DA.SetDataList(2, new List<GH_String>() { new GH_String(rs.mResult) });
                DA.SetDataList(3, new List<GH_String>() { new GH_String(rs.mUnit) });
                Grasshopper.Kernel.Data.GH_Structure<GH_Integer> t = new Grasshopper.Kernel.Data.GH_Structure<GH_Integer>();
                // The target path for output 4 is read once, and each sublist i of mPos goes into
                // a branch made by appending i. For example, a target path {0} and two sublists
                // give branches {0;0} and {0;1}.
                var path = DA.ParameterTargetPath(4);
                for (int i = 0; i < rs.mPos.Count; i++)
                {
                    List<double> vals = rs.mPos[i];
                    List<GH_Integer> gvals = new List<GH_Integer>(vals.Count);
                    for (int j = 0; j < vals.Count; j++)
                        gvals.Add(new GH_Integer((int)vals[j]));
                    t.AppendRange(gvals, path.AppendElement(i));
                }
                DA.SetDataTree(4, t);
                Grasshopper.Kernel.Data.GH_Structure<GH_Number> tr = new Grasshopper.Kernel.Data.GH_Structure<GH_Number>();
                for (int i = 0; i < rs.mResults.Count; i++)
                {
                    List<double> vals = rs.mResults[i];
                    List<GH_Number> gvals = new List<GH_Number>(vals.Count);
                    for (int j = 0; j < vals.Count; j++)
                        gvals.Add(new GH_Number(vals[j]));
                    // Values use the same branch layout as positions, with the target path of
                    // output 5 read again on each pass and i appended.
                    tr.AppendRange(gvals, DA.ParameterTargetPath(5).AppendElement(i));
                }
                DA.SetDataTree(5, tr);
                // Max and min are single numbers taken as stored in the result set.
                DA.SetData(6, rs.mMax);
                DA.SetData(7, rs.mMin);
            }
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("{0783b5a4-ff14-4020-944a-6dde4444aade}"); }
        }
        protected override System.Drawing.Bitmap Icon => ZenviNia.Properties.Resources.BeamAttribute;
    }
}
