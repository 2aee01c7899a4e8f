/*
 * Unpacks a node result set into node IDs, case, result name, unit, one vector per node, and the
 * max and min vectors. The component is hidden from the toolbar, but its fixed GUID still lets
 * saved documents that contain it load and run.
 */
using System;
using System.Collections.Generic;
using Grasshopper.Kernel;
using ZenviNia.Structure.Results;
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class ggResultNodeDecomposeSS_OBSOLETE : GH_Component
    {
        public ggResultNodeDecomposeSS_OBSOLETE()
            : base(valroLix.mPref + "Result Node Set Decompose", "ggResNodeSetDcomp",
            "Result Node SetDecompose", valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        { }
        /// <summary>
        /// Hidden exposure keeps the component off the ribbon, but it still works wherever it is
        /// already placed.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Set Results Node", "R", "Set Results Node", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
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
            GH_ResultSetNode r = null;
            if (DA.GetData(0, ref r))
            {
                ResultSetNode rs = r.Value;
                // The ID list and the three text fields are passed through without wrapping. Case,
                // result and unit are each a single item.
                DA.SetDataList(0, rs.mIDs);
                DA.SetData(1, rs.mCase);
                DA.SetData(2, rs.mResult);
                DA.SetData(3, rs.mUnit);

                // The list is created with room for every result, and each vector is wrapped in
                // GH_Vector in the same order as the IDs list.
                List<GH_Vector> rV = new List<GH_Vector>(rs.mResults.Count);
                for (int i = 0; i < rs.mResults.Count; i++)
                    rV.Add(new GH_Vector(rs.mResults[i]));
                DA.SetDataList(4, rV);
                // Max and min are single values handed to item outputs directly.
                DA.SetData(5, rs.mMax);
                DA.SetData(6, rs.mMin);
            }
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        { return base.Write(writer); }
        /// <summary>
        /// This GUID must stay unchanged so existing documents can still resolve the hidden
        /// component.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{d3c505b0-de7b-421a-ac1e-097e6b59b2ee}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.NodeAttribute; } }
    }
}
