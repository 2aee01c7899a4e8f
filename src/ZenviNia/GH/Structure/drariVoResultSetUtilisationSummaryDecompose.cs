/*
 * Splits a steel utilisation summary result set into output lists and two single values. The lists
 * are member IDs, design sections, grades, governing load cases, pass flags, total and segment
 * lengths, ratios, critical modes and warnings, and the single values are the maximum and minimum
 * ratio. Only the two length lists are changed on the way out: they are multiplied by mScaleToCAD.
 * Every other value is passed on as stored. The second class is a hidden variant with its own GUID
 * that declares the section output as an integer, leaves it unset and issues a warning instead.
 */
using GH_IO.Serialization;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;

using System;
using ZenviNia.GGRhino;
using ZenviNia.Structure;
using ZenviNia.Structure.Loads;
using ZenviNia.Structure.Plates;
using ZenviNia.Structure.Results;
using ZenviNia.Structure.SpaceGass;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Parameters.Hints;
using Grasshopper.Kernel.Special;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// This is the component shown in the toolbar. Grasshopper tells it apart from the hidden
    /// variant below by ComponentGuid alone, since both share the same names.
    /// </summary>
    public class drariVoResultSetUtilisationSummaryDecompose : GH_Component
    {
        public drariVoResultSetUtilisationSummaryDecompose()
          : base(valroLix.mPref + "DecomposeResultSetUtilisationSummary", "ggRUSD", "Decompose SAP Steel Design Utilisation Summary set results", valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        { }

        public override Guid ComponentGuid { get { return new Guid("d8a7e8e5-4c39-4d99-966b-ccfc4b2d8601"); } }
        /// <summary>
        /// Septenary exposure places the component in a later toolbar group than the query
        /// component.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.septenary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Utilization Result Summary Result", "R", "Utilization Set Results of 1d Elements", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddIntegerParameter("Member IDs", "I", "Space Gass Member Group IDs", GH_ParamAccess.list);
            pManager.AddTextParameter("Design Section", "I", "Space Gass Member Group IDs", GH_ParamAccess.list);
            pManager.AddIntegerParameter("Grade", "G", "Section Material Grade", GH_ParamAccess.list);
            pManager.AddGenericParameter("Load Aggregate", "C", "Governing Load Case or Combination", GH_ParamAccess.list);
            pManager.AddBooleanParameter("Pass", "P", "Test whether the member has passed the design check. True is design passed, False is Failed", GH_ParamAccess.list);
            pManager.AddNumberParameter("Total Length", "L", "The total length of the design group", GH_ParamAccess.list);
            pManager.AddNumberParameter("Segment Length", "SL", "The length of the critical segmeent in the design group", GH_ParamAccess.list);
            pManager.AddNumberParameter("Ratio", "R", "The controlling stress or capacity ratio for the design member", GH_ParamAccess.list);
            // Max and Min are item outputs, while all the other outputs are lists.
            pManager.AddNumberParameter("Max", "Max", "Maximum ratio value", GH_ParamAccess.item);
            pManager.AddNumberParameter("Min", "Min", "Minimum ratio value", GH_ParamAccess.item);
            pManager.AddTextParameter("Critical Mode", "M", "The critical design mode. Section or Member", GH_ParamAccess.list);
            pManager.AddBooleanParameter("Warning", "W", "If true Space Gass has generated a waring with the design. If false, the member has either failed or there are no warnings with the design. Check SpaceGass for warning details", GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // The scale is read on each solve and applied only to outputs 5 and 6.
            double scale = GGRhino.GGRhino.mScaleToCAD;
            GH_ResultSetSteelUtilisationSummary res = null;
            // When no result set is connected, no output is set.
            if (DA.GetData(0, ref res))
            {
                SGResultsSetUtilisationSummary result = res.Value;
                // Each list is handed to its output in stored order and is not re-sorted here.
                DA.SetDataList(0, result.mIDs);
                DA.SetDataList(1, result.mSections);
                DA.SetDataList(2, result.mGrades);
                DA.SetDataList(3, result.mCases);
                DA.SetDataList(4, result.mPassList);
                // ConvertAll builds new lists, so the lengths stored in the result set stay
                // unscaled. With a scale of 0.001, a stored length of 5000 is output as 5.
                DA.SetDataList(5, result.mTotalLengths.ConvertAll(x => x * scale));
                DA.SetDataList(6, result.mSegmentLengths.ConvertAll(x => x * scale));
                DA.SetDataList(7, result.mRatios);
                // mMax and mMin are passed through as stored and are not recomputed from mRatios
                // here.
                DA.SetData(8, result.mMax);
                DA.SetData(9, result.mMin);
                DA.SetDataList(10, result.mCriticalModes);
                DA.SetDataList(11, result.mWarningList);
            }
        }
        public override bool Write(GH_IWriter writer)
        {
            return base.Write(writer);
        }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.BeamAttribute; } }
    }
    /// <summary>
    /// Hidden exposure keeps this variant out of the toolbar, but a definition that holds its GUID
    /// can still load it.
    /// </summary>
    public class drariVoResultSetUtilisationSummaryDecompose_OBSOLETE : GH_Component
    {
        public drariVoResultSetUtilisationSummaryDecompose_OBSOLETE()
          : base(valroLix.mPref + "DecomposeResultSetUtilisationSummary", "ggRUSD", "Decompose SAP Steel Design Utilisation Summary set results", valroLix.mGHCat, valroLix.mGHSubCat + "Solver")
        { }

        public override Guid ComponentGuid { get { return new Guid("{D3BCAD33-BA57-4F3B-A310-5E4EE47F0A37}"); } }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Utilization Result Summary Result", "R", "Utilization Set Results of 1d Elements", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddIntegerParameter("Member IDs", "I", "Space Gass Member Group IDs", GH_ParamAccess.list);
            // This output is declared as an integer and is never assigned in SolveInstance; the
            // warning in the solve stands in for it.
            pManager.AddIntegerParameter("Design Section", "I", "Space Gass Member Group IDs", GH_ParamAccess.list);
            pManager.AddIntegerParameter("Grade", "G", "Section Material Grade", GH_ParamAccess.list);
            pManager.AddGenericParameter("Load Aggregate", "C", "Governing Load Case or Combination", GH_ParamAccess.list);
            pManager.AddBooleanParameter("Pass", "P", "Test whether the member has passed the design check. True is Okay, False is Failed", GH_ParamAccess.list);
            pManager.AddNumberParameter("Total Length", "L", "The total length of the design group", GH_ParamAccess.list);
            pManager.AddNumberParameter("Segment Length", "SL", "The length of the critical segmeent in the design group", GH_ParamAccess.list);
            pManager.AddNumberParameter("Ratio", "R", "The controlling stress or capacity ratio for the design member", GH_ParamAccess.list);
            pManager.AddNumberParameter("Max", "Max", "Maximum ratio value", GH_ParamAccess.item);
            pManager.AddNumberParameter("Min", "Min", "Minimum ratio value", GH_ParamAccess.item);
            pManager.AddTextParameter("Critical Mode", "M", "The critical design mode. Section or Member", GH_ParamAccess.list);
            pManager.AddBooleanParameter("Warning", "W", "If true Space Gass has generated a waring with the design. If false, the member has either failed or there are no warnings with the design. Check SpaceGass for warning details", GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            double scale = GGRhino.GGRhino.mScaleToCAD;
            GH_ResultSetSteelUtilisationSummary res = null;
            if (DA.GetData(0, ref res))
            {
                SGResultsSetUtilisationSummary result = res.Value;
                DA.SetDataList(0, result.mIDs);
                // The warning replaces output 1, which stays empty. All other outputs match the
                // current component, including the length scaling.
                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Use newer version of this component for section descriptions");
                DA.SetDataList(2, result.mGrades);
                DA.SetDataList(3, result.mCases);
                DA.SetDataList(4, result.mPassList);
                // The lengths are scaled in the same way as in the current component, and the
                // stored lists are left unchanged.
                DA.SetDataList(5, result.mTotalLengths.ConvertAll(x => x * scale));
                DA.SetDataList(6, result.mSegmentLengths.ConvertAll(x => x * scale));
                DA.SetDataList(7, result.mRatios);
                DA.SetData(8, result.mMax);
                DA.SetData(9, result.mMin);
                DA.SetDataList(10, result.mCriticalModes);
                DA.SetDataList(11, result.mWarningList);
            }
        }
        /// <summary>
        /// Only the base state is serialized, just as in the current component.
        /// </summary>
        public override bool Write(GH_IWriter writer)
        {
            return base.Write(writer);
        }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.BeamAttribute; } }
    }
}
