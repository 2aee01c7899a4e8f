/*
 * Unpacks a modal-frequency result set into outputs. These cover the case name, per-mode lists of
 * mode numbers, periods, frequencies, tolerances, iterations and mass participation vectors, and
 * two trees of mode shapes. Each tree has one branch per mode shape. Translations are multiplied
 * by the current CAD scale from GGRhino, while rotations are output unscaled.
 */
using System;
using System.Collections.Generic;
using Grasshopper.Kernel;
using ZenviNia.Structure.Results;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using ZenviNia.GGRhino;

namespace ZenviNia.GH.Structure
{
    public class ggResultModalFreqDecompose : GH_Component
    {
        public ggResultModalFreqDecompose()
            : base(valroLix.mPref + "DecomposeResultSetModalFreq", "ggRDMF",
            "Decompose Modal Frequency Result Set", valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        { }
        public override GH_Exposure Exposure { get { return GH_Exposure.septenary; } }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Result Set ", "R", "Modal Frequency Result Set", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddTextParameter("Case", "C", "Case", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Modes", "M", "Modes", GH_ParamAccess.list);
            pManager.AddNumberParameter("Periods", "P", "Periods", GH_ParamAccess.list);
            pManager.AddNumberParameter("Frequencies", "F", "Frequencies", GH_ParamAccess.list);
            pManager.AddNumberParameter("Frequency Tol", "T", "Natural Frequency Tolerance", GH_ParamAccess.list);
            pManager.AddIntegerParameter("Iterations", "I", "No of Solver Iterations", GH_ParamAccess.list);
            pManager.AddVectorParameter("Mass Participation Vector", "P", "Model Mass Participation Vector", GH_ParamAccess.list);

            pManager.AddVectorParameter("Mode Shape Translation", "T", "Mass NORMALISED Mode Shapes Translations", GH_ParamAccess.tree);
            pManager.AddVectorParameter("Mode Shape Rotation", "R", "Mass NORMALISED Mode Shape Rotations", GH_ParamAccess.tree);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // The scale is read at every solve, so a change to it shows up on the next recompute.
            // It is applied only to the translation vectors further down.
            double scale = GGRhino.GGRhino.mScaleToCAD;

            GH_ResultSetModalFreqs r = null;
            if (DA.GetData(0, ref r))
            {
                ResultSetModalFreq rs = r.Value;

                // Case uses item access, so it is set with SetData as a single string rather than
                // as a list.
                DA.SetData(0, new GH_String( rs.mCase));
                DA.SetDataList(1, new List<GH_Integer>(rs.mModes.ConvertAll(x => new GH_Integer(x))));
                DA.SetDataList(2, new List<GH_Number>(rs.mPeriods.ConvertAll(x => new GH_Number(x))));
                DA.SetDataList(3, new List<GH_Number>(rs.mFreqs.ConvertAll(x => new GH_Number(x))));
                // Tolerances and iteration counts are passed through without wrapping.
                DA.SetDataList(4, rs.mFreqTols);
                DA.SetDataList(5, rs.mIterations);
                // Each mass participation entry is wrapped as a GH_Vector, one per entry of the
                // source list.
                DA.SetDataList(6, new List<GH_Vector>(rs.mMassParticipation.ConvertAll(x => new GH_Vector(x))));

                GH_Structure<GH_Vector> transTree = new GH_Structure<GH_Vector>();
                GH_Structure<GH_Vector> rotTree = new GH_Structure<GH_Vector>();

                // Both trees take their base path from output 0's target path. Branch i of each
                // tree is that path with i appended, so with base {0} the third shape goes to
                // {0;2}.
                GH_Path transPath = DA.ParameterTargetPath(0);
                GH_Path rotPath = DA.ParameterTargetPath(0);

                for (int i = 0; i < rs.mModeShapeTrans.Count; i++)
                {
                    // Each translation vector is multiplied by the scale. With a scale of 1000,
                    // the vector (0.001, 0, 0) becomes (1, 0, 0).
                    List<GH_Vector> values = new List<GH_Vector>(rs.mModeShapeTrans[i].ConvertAll(x => new GH_Vector(x * scale)));
                    transTree.AppendRange(values, transPath.AppendElement(i));
                }
                DA.SetDataTree(7, transTree);

                for (int i = 0; i < rs.mModeShapeRotations.Count; i++)
                {
                    // Rotations carry no length unit, so the length scale is not applied.
                    List<GH_Vector> values = new List<GH_Vector>(rs.mModeShapeRotations[i].ConvertAll(x => new GH_Vector(x)));
                    // Rotation branches use the same numbering as the translation branches, so
                    // index i refers to the same source position in both trees.
                    rotTree.AppendRange(values, rotPath.AppendElement(i));
                }
                DA.SetDataTree(8, rotTree);
            }
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        { return base.Write(writer); }
        public override Guid ComponentGuid { get { return new Guid("{50E31C3E-9F09-422C-BA95-A7A823791E1D}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.BeamAttribute; } }
    }
}
