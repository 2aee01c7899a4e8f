/*
 * Splits a buckling-load-factor result set into nine parallel list outputs. These hold the cases,
 * the mode numbers, the load factors, the tolerances, the iteration counts, the nodes with the
 * greatest translation and greatest rotation, and the axis of each. Cases are wrapped as
 * GH_LoadAggregate and nodes as GH_Node, so downstream components receive the plugin's own goo
 * types. Axes are turned into text. Each list is emitted in the order the result set stores it, so
 * entry i matches across outputs only as far as the set keeps its lists aligned.
 */
using System;
using Grasshopper.Kernel;
using ZenviNia.Structure.Results;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure.StructLoads;
using ZenviNia.Structure;
using System.Collections.Generic;

namespace ZenviNia.GH.Structure
{
    public class ggResultBucklingLoadFactorsDecompose : GH_Component
    {
        public ggResultBucklingLoadFactorsDecompose()
            : base(valroLix.mPref + "DecomposeResultBucklingLoadFactors", "ggRDBucklingLF",
            "Decompose Buckling Load Factor reults for a given number of load cases.", 
            valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        { }
        public override GH_Exposure Exposure { get { return GH_Exposure.septenary; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Result Set", "R", "Buckling Factors Result Set to Decompose", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Cases", "C", "Case of Buckling Load Factor", GH_ParamAccess.list);
            pManager.AddIntegerParameter("Mode", "M", "Mode for Buckling Load Factor", GH_ParamAccess.list);
            pManager.AddNumberParameter("Load Factor", "F", "Buckling Load Factor", GH_ParamAccess.list);
            pManager.AddNumberParameter("Tolarance", "T", "Load Factor Tolerance", GH_ParamAccess.list);
            pManager.AddIntegerParameter("Iterations", "I", "No of Interations", GH_ParamAccess.list);
            pManager.AddGeometryParameter("Node Max Translation", "NT", "Structural Node with the Greatest Translation in the buckling analysis", GH_ParamAccess.list);
            pManager.AddTextParameter("Translation Axis", "AT", "The Axis in which maximum rotation is occuring", GH_ParamAccess.list);
            pManager.AddGeometryParameter("Node Max Rotation", "NT", "Structural Node with the Greatest rotation in the buckling analysis", GH_ParamAccess.list);
            pManager.AddTextParameter("Rotation Axis", "RT", "The Axis in which maximum rotation is occuring", GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_ResultSetBucklingFactors r = null;
            // Nothing is output when no result set is connected or the item cannot be read as
            // GH_ResultSetBucklingFactors.
            if (DA.GetData(0, ref r))
            {
                ResultSetBucklingFactors rs = r.Value;

                // Each case is wrapped in GH_LoadAggregate so it travels through the generic
                // output as a typed Grasshopper value.
                DA.SetDataList(0, new List<GH_LoadAggregate>(rs.mCases.ConvertAll(x => new GH_LoadAggregate(x))));
                // Modes, load factors, tolerances and iteration counts are passed straight through
                // without wrapping.
                DA.SetDataList(1, rs.mModes);
                DA.SetDataList(2, rs.mLoadFactor);
                DA.SetDataList(3, rs.mTolerance);
                DA.SetDataList(4, rs.mInterations);
                // Node objects cannot go to a geometry output directly, so each one is wrapped in
                // GH_Node.
                DA.SetDataList(5, new List<GH_Node>( rs.mNodeMaxTrans.ConvertAll(x => new GH_Node(x))));
                // The axis values are sent out as the text returned by their ToString.
                DA.SetDataList(6, rs.mTransAxis.ConvertAll(x => x.ToString()));
                DA.SetDataList(7, new List<GH_Node>(rs.mNodeMaxRot.ConvertAll(x => new GH_Node(x))));
                DA.SetDataList(8, rs.mRotAxis.ConvertAll(x => x.ToString()));
            }
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        { return base.Write(writer); }
        public override Guid ComponentGuid { get { return new Guid("{50CDC63C-9F1A-4403-8561-E52D238C46BC}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.BeamAttribute; } }
    }
}
