/*
 * Selects which result categories the solver exports and formats that selection as the option text
 * placed after each export command in SGScriptBuilder. Before v14 only the categories that are
 * switched off add text. From v14 onward every category is listed with " +" or " -", together with
 * the member station count and the case text. SGSolveExportOptions bundles the export file paths,
 * the log capture flag and one such selection, and SGScriptBuilder.setExportOptions copies them
 * onto the builder.
 */
using System.Collections.Generic;

namespace ZenviNia.Structure.SpaceGass
{
    public class SGResultsOptions : SGAnalysisTask
    {
        public List<int> mCases = new List<int>();
        /// <summary>
        /// Written after " N" in the v14 format only, so the default of 3 becomes " N3".
        /// </summary>
        public int mIntermediateMemberStations = 3;
        public bool mNodeDisplacements = true;
        public bool mMemberActions = true;
        /// <summary>
        /// The two intermediate member flags (BD and BA) appear only in the v14 text. The pre-v14
        /// branch ignores them.
        /// </summary>
        public bool mMemberIntDisplacements = true;
        public bool mMemberIntActions = true;
        public bool mPlateActions = true;
        public bool mNodeReactions = true;
        public bool mPlateStresses = true;
        public bool mBucklingLoadFactors = true;
        public bool mBucklingEffectiveLengths = true;
        public bool mDynamicFrequencies = true;
        public bool mDynamicModeShapes = true;
        public bool mHarmonicResponse = true;
        public bool mTransientResponse = true;
        public bool mSteelMemberDesign = true;
        public SGResultsOptions() : base() { }
        /// <summary>
        /// Calls the parameterless base constructor, then sets the filter that both formats read
        /// through CaseFilter.
        /// </summary>
        public SGResultsOptions(SGTaskFilter taskFilter)
          : base()
        {
            CaseFilter = taskFilter;
        }
        public override string ToString() { return ToString(SGScriptBuilder.SGVERSION.v14); }
        public string ToString(SGScriptBuilder.SGVERSION version)
        {
            string ans = "";
            // The comparison uses the enum's underlying values. v12 (-1), v12_85 (0) and v13 (1)
            // take this branch, and only v14 takes the other.
            if (version < SGScriptBuilder.SGVERSION.v14)
            {
                // Each flag that is false appends its table string. With every flag true, the
                // output is just the filter text followed by "!8 ".
                ans += CaseFilter.FilterText(version).ToString() + "!8 " + (!mNodeDisplacements ? StringTable.GetString(13318) : "") + (!mMemberActions ? StringTable.GetString(13321) : "") + (!mPlateActions ? StringTable.GetString(13324) : "")
                   + (!mNodeReactions ? StringTable.GetString(13335) : "") + (!mPlateStresses ? StringTable.GetString(13415) : "") + (!mBucklingLoadFactors ? StringTable.GetString(13795) : "") + (!mBucklingEffectiveLengths ? StringTable.GetString(13798) : "")
                   + (!mDynamicFrequencies ? StringTable.GetString(13801) : "") + (!mDynamicModeShapes ? StringTable.GetString(13809) : "") + (!mHarmonicResponse ? StringTable.GetString(13821) : "")
                   + (!mTransientResponse ? StringTable.GetString(13760) : "") + (!mSteelMemberDesign ? StringTable.GetString(13619) : "");
            }
            else
            {
                // The case text comes before "!8 " and the filter text after it. Each category
                // label is followed by " +" when enabled and " -" when disabled, and the whole
                // selection ends with "!".
                ans += CaseFilter.CaseText(version).ToString() + "!8 " + CaseFilter.FilterText(version).ToString() + " N" + mIntermediateMemberStations.ToString()
                   + StringTable.GetString(13636) + (mNodeDisplacements ? " +" : " -")
                    + StringTable.GetString(13032) + (mMemberActions ? " +" : " -")
                    + " BD" + (mMemberIntDisplacements ? " +" : " -")
                    + " BA" + (mMemberIntActions ? " +" : " -")
                    + StringTable.GetString(12842) + (mPlateActions ? " +" : " -")
                    + StringTable.GetString(12858) + (mPlateStresses ? " +" : " -")
                    + StringTable.GetString(12805) + (mNodeReactions ? " +" : " -")
                    + StringTable.GetString(12818) + (mBucklingLoadFactors ? " +" : " -") + StringTable.GetString(12899) + (mBucklingEffectiveLengths ? " +" : " -") + StringTable.GetString(12900) + (mDynamicFrequencies ? " +" : " -")
                    + StringTable.GetString(15229) + (mDynamicModeShapes ? " +" : " -") + StringTable.GetString(15179) + (mHarmonicResponse ? " +" : " -") + StringTable.GetString(14503) + (mTransientResponse ? " +" : " -")
                    + StringTable.GetString(14504) + (mSteelMemberDesign ? " +" : " -")
                    + "!";
            }
            return ans;
        }
    }
    /// <summary>
    /// An empty export path means setExportOptions leaves that export switched off.
    /// </summary>
    public class SGSolveExportOptions
    {
        internal bool CaptureSGLog = true;
        internal string ExportExcelPath = "";
        internal string ExportTxtReportPath = "";
        /// <summary>
        /// Replaced by the constructor argument. The builder adopts whichever instance is held
        /// here.
        /// </summary>
        internal SGResultsOptions ResultOptions = new SGResultsOptions();
        public SGSolveExportOptions() : base() { }
        public SGSolveExportOptions(string exportExcelPath, string exportTxtReportPath, SGResultsOptions resultOptions, bool captureSGLog) : base()
        {
            CaptureSGLog = captureSGLog;
            ExportExcelPath = exportExcelPath;
            ExportTxtReportPath = exportTxtReportPath;
            ResultOptions = resultOptions;
        }
    }
}
