/*
 * Unpacks a node result set into separate Grasshopper outputs: the node IDs, the case, result and
 * unit texts, each result vector, and the max and min vectors. Unlike the other structure
 * components here, it derives straight from GH_Component. It creates nothing, so it keeps no IDs
 * to release.
 */
using System;
using System.Collections.Generic;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using ZenviNia.Structure;
using ZenviNia.GGRhino;
using ZenviNia.Structure.Results;

namespace ZenviNia.GH.Structure
{
    public class ggResultNodeDecompose : GH_Component
    {
        public ggResultNodeDecompose() : base(valroLix.mPref + "DecomposeResultSetNode", "ggRDN", "Decompose Node Set Result", valroLix.mGHCat, valroLix.mGHSubCat + "Solver") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.septenary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Result Set", "R", "Node Result Set", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddIntegerParameter("Node IDs", "I", "Node IDs", GH_ParamAccess.list);
            pManager.AddTextParameter("Case", "C", "Case", GH_ParamAccess.item);
            pManager.AddTextParameter("Result", "R", "Result", GH_ParamAccess.item);
            pManager.AddTextParameter("Unit", "U", "Unit", GH_ParamAccess.item);
            pManager.AddVectorParameter("Result as Vector", "V", "Result as Vector", GH_ParamAccess.item);
            pManager.AddVectorParameter("Max", "M", "Max", GH_ParamAccess.item);
            pManager.AddVectorParameter("Min", "M", "Min", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_ResultSetNode goo = null;
            if (DA.GetData(0, ref goo))
            {
                ResultSetNode results = goo.Value;
                // mIDs goes straight to a list output, while the max and min vectors below are
                // single items.
                DA.SetDataList(0, results.mIDs);
                DA.SetData(1, results.mCase);
                DA.SetData(2, results.mResult);
                DA.SetData(3, results.mUnit);
                // Each entry of mResults is wrapped in turn into a list pre-sized to its count, so
                // the vector output keeps the same count and order as mResults.
                List<GH_Vector> vecs = new List<GH_Vector>(results.mResults.Count);
                for (int i=0; i < results.mResults.Count; i++)
                    vecs.Add(new GH_Vector(results.mResults[i]));
                DA.SetDataList(4, vecs);
                DA.SetData(5, results.mMax);
                DA.SetData(6, results.mMin);
            }
        }
        /// <summary>
        /// Write only defers to the base, so nothing beyond the standard component state is saved.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return base.Write(writer); }
        public override Guid ComponentGuid { get { return new Guid("{c285a521-ccd2-4e8e-b5be-f5ca17137d85}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.NodeAttribute; } }
    }
}
