/*
 * Unpacks a beam-force result set into Grasshopper outputs. Element IDs pass through as a list.
 * Case, result name and unit each go out as a one-item list. Element positions and the six force
 * and moment components become trees. Each tree gets one branch per index of the source outer
 * list, and that branch is formed by appending the index to the output's own target path. The
 * count of the Fx list sets how many branches all six component trees get, so the other five lists
 * are read with the same indices.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Grasshopper.Kernel;
using ZenviNia.Structure.Results;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using ZenviNia.GGRhino;

namespace ZenviNia.GH.Structure
{
    public class ggResult1dForcesDecompose : GH_Component
    {
        public ggResult1dForcesDecompose()
            : base(valroLix.mPref + "DecomposeResultSetBeamForces", "ggRDBFSet",
            "Decomposes Beam Forces (1d Forces) Result Set", valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        { }
        public override GH_Exposure Exposure { get { return GH_Exposure.septenary; } }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Results Set", "R", "Beam Forces Result Set", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddIntegerParameter("Element IDs", "I", "Element IDs", GH_ParamAccess.list);
            pManager.AddTextParameter("Case", "C", "Case", GH_ParamAccess.list);
            pManager.AddTextParameter("Result", "R", "Result", GH_ParamAccess.list);
            pManager.AddTextParameter("Unit", "U", "Unit", GH_ParamAccess.list);
            pManager.AddIntegerParameter("Pos", "P", "Position, Start and End node", GH_ParamAccess.tree);
            pManager.AddNumberParameter("Fx", "Fx", "Fx", GH_ParamAccess.tree);
            pManager.AddNumberParameter("Fy", "Fy", "Fy", GH_ParamAccess.tree);
            pManager.AddNumberParameter("Fz", "Fz", "Fz", GH_ParamAccess.tree);
            pManager.AddNumberParameter("Mxx", "Mxx", "Mxx", GH_ParamAccess.tree);
            pManager.AddNumberParameter("Myy", "Myy", "Myy", GH_ParamAccess.tree);
            pManager.AddNumberParameter("Mzz", "Mzz", "Mzz", GH_ParamAccess.tree);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_ResultSet1dElementForces r = null;
            if (DA.GetData(0, ref r))
            {
                ResultSet1dElementForces rs = r.Value;
                // The ID list is handed over as it is, with no wrapping.
                DA.SetDataList(0, rs.mIDs);
                // These outputs use list access, so the single string is wrapped in a list of one
                // so that it goes out through SetDataList.
                DA.SetDataList(1, new List<GH_String>() { new GH_String(rs.mCase) });
                DA.SetDataList(2, new List<GH_String>() { new GH_String(rs.mResult) });
                DA.SetDataList(3, new List<GH_String>() { new GH_String(rs.mUnit) });

                GH_Structure<GH_Integer> tpos = new GH_Structure<GH_Integer>();
                // The target path of output 4 is fetched once and reused for every position
                // branch. With a target path {0}, branch i becomes {0;i}.
                GH_Path path = DA.ParameterTargetPath(4);
                for (int i = 0; i < rs.mPos.Count; i++)
                {
                    // Each position value is cast to int. For floating-point values this drops the
                    // fractional part, so 1.9 becomes 1.
                    List<GH_Integer> values = rs.mPos[i].ConvertAll(x => new GH_Integer((int)x));
                    tpos.AppendRange(values, path.AppendElement(i));
                }
                DA.SetDataTree(4, tpos);

                GH_Structure<GH_Number> tFx = new GH_Structure<GH_Number>();
                GH_Structure<GH_Number> tFy = new GH_Structure<GH_Number>();
                GH_Structure<GH_Number> tFz = new GH_Structure<GH_Number>();
                GH_Structure<GH_Number> tMxx = new GH_Structure<GH_Number>();
                GH_Structure<GH_Number> tMyy = new GH_Structure<GH_Number>();
                GH_Structure<GH_Number> tMzz = new GH_Structure<GH_Number>();

                // Fy, Fz, Mxx, Myy and Mzz are indexed by the same i, so each needs at least as
                // many entries as Fx. Otherwise indexing them throws ArgumentOutOfRangeException.
                int numCases = rs.mResultFx.Count;
                for (int i = 0; i < numCases; i++)
                {
                    // Values are wrapped one by one in GH_Number so they can be appended to a
                    // typed GH_Structure.
                    List<GH_Number> valuesFx = rs.mResultFx[i].ConvertAll(x => new GH_Number(x));
                    List<GH_Number> valuesFy = rs.mResultFy[i].ConvertAll(x => new GH_Number(x));
                    List<GH_Number> valuesFz = rs.mResultFz[i].ConvertAll(x => new GH_Number(x));

                    List<GH_Number> valuesMxx = rs.mResultMxx[i].ConvertAll(x => new GH_Number(x));
                    List<GH_Number> valuesMyy = rs.mResultMyy[i].ConvertAll(x => new GH_Number(x));
                    List<GH_Number> valuesMzz = rs.mResultMzz[i].ConvertAll(x => new GH_Number(x));

                    // Each tree uses the target path of its own output. With target path {0} and i
                    // = 2, the values go to branch {0;2} in every tree, so a given case index
                    // lines up across all six trees.
                    tFx.AppendRange(valuesFx, DA.ParameterTargetPath(5).AppendElement(i));
                    tFy.AppendRange(valuesFy, DA.ParameterTargetPath(6).AppendElement(i));
                    tFz.AppendRange(valuesFz, DA.ParameterTargetPath(7).AppendElement(i));

                    tMxx.AppendRange(valuesMxx, DA.ParameterTargetPath(8).AppendElement(i));
                    tMyy.AppendRange(valuesMyy, DA.ParameterTargetPath(9).AppendElement(i));
                    tMzz.AppendRange(valuesMzz, DA.ParameterTargetPath(10).AppendElement(i));
                }

                // The trees are written only after the loop, so each output receives its complete
                // set of branches at once.
                DA.SetDataTree(5, tFx);
                DA.SetDataTree(6, tFy);
                DA.SetDataTree(7, tFz);

                DA.SetDataTree(8, tMxx);
                DA.SetDataTree(9, tMyy);
                DA.SetDataTree(10, tMzz);
            }
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        { return base.Write(writer); }
        public override Guid ComponentGuid { get { return new Guid("{7937366A-E984-4DB7-B837-C659F8A6ABCE}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.BeamAttribute; } }
    }
}
