/*
 * Describes a frequency (modal) analysis task and a spectral analysis task that wraps one, each
 * rendered as solver script text per version. The frequency task writes an ST_ADD_CASE TYPE =
 * FREQUENCY command with the mode count and a fixed NUM_LOADS = 0. The spectral task carries its
 * own frequency task, which SGScriptBuilder.setAnalysisTasks extracts so that a frequency case is
 * also emitted ahead of the spectral one.
 */
namespace ZenviNia.Structure.SpaceGass
{
    public class SGAnalysisTaskDynamicFrequency : SGAnalysisTask
    {
        internal int NumModes = 1;
        /// <summary>
        /// Tolerance and the frequency bounds are stored here. The text built below uses only
        /// NumModes and the base task text.
        /// </summary>
        internal double Tolerance = 0.001;
        internal double UpperFrequency = 1000;
        internal double LowerFrequency = 0.001;
        internal double ShiftFactor = 1;
        internal double FrequencyShift;
        internal bool StabilizeNodes;
        public SGAnalysisTaskDynamicFrequency() { }
        public SGAnalysisTaskDynamicFrequency(SGTaskFilter caseFilter, double tol, double upperfreq, double lowerfreq, double freqshift, int nummodes, bool stabilizenodes, SGSolverOptions options) : base(caseFilter, options)
        {
            StabilizeNodes= stabilizenodes;
            Tolerance = tol;
            UpperFrequency = upperfreq;
            LowerFrequency = lowerfreq;
            NumModes = nummodes;
        }
        public string ToString(SGScriptBuilder.SGVERSION version)
        {
            string ans = "";
            // The versioned base text is computed once and used by both branches. When it is null
            // or empty, the separator string is left out as well, so the output has no dangling
            // separator.
            string baseString = base.ToString(version);
            switch (version)
            {
                case SGScriptBuilder.SGVERSION.v12_85:
                    // For v12_85 the result is only a ",NOCOMBO" suffix, optionally followed by
                    // the base text, rather than a full command.
                    ans += ",NOCOMBO" + (string.IsNullOrEmpty(baseString) ? "" : StringTable.GetString(14181) + baseString);
                    break;
                default:
                    // NumModes is written as its integer value, so 3 modes appear as "3" after the
                    // table label, followed by " NUM_LOADS = 0".
                    ans += "    ST_ADD_CASE TYPE = FREQUENCY" + (string.IsNullOrEmpty(baseString) ? "" : StringTable.GetString(14181) + baseString) + StringTable.GetString(14144) + NumModes.ToString() + " NUM_LOADS = 0";
                    break;
            }
            return ans;
        }
    }
    public class SGAnalysisTaskSpectralAnalysis : SGAnalysisTask
    {
        /// <summary>
        /// Starts as a fresh default frequency task. The constructor replaces it with the task
        /// passed in.
        /// </summary>
        public SGAnalysisTaskDynamicFrequency mDynamicFrequencyTask = new SGAnalysisTaskDynamicFrequency();
        /// <summary>
        /// Calls the parameterless base constructor, so no solver options are passed. The case
        /// filter is assigned directly afterwards.
        /// </summary>
        public SGAnalysisTaskSpectralAnalysis(SGAnalysisTaskDynamicFrequency frequencyTask, SGTaskFilter caseFilter):base()
        {
            CaseFilter = caseFilter;
            mDynamicFrequencyTask = frequencyTask;
        }
        public string ToString(SGScriptBuilder.SGVERSION version)
        {
            string ans = "";
            switch (version)
            {
                case SGScriptBuilder.SGVERSION.v12_85:
                    // v12_85 uses the parameterless base text. The default branch below applies
                    // the same empty-text guard as the frequency task.
                    ans += StringTable.GetString(14172) + base.ToString();
                    break;
                default:
                    string baseString = base.ToString(version);
                    ans += StringTable.GetString(13541) + (string.IsNullOrEmpty(baseString) ? "" : StringTable.GetString(13557) + baseString);
                    break;
            }
            return ans;
        }
    }
}
