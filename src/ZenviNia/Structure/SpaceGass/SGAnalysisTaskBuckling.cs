/*
 * Holds the settings for a buckling analysis and turns them into one line of solver script text
 * for a given script version. For v12_85 the line is a fixed table prefix followed by the base
 * task text. For every other version it is an ST_ADD_CASE TYPE = BUCKLING command that carries the
 * tension/compression effect, the mode count, the eigen theory and the axial setting.
 * SGScriptBuilder.writeScriptContents calls ToString(version) when its HasBuckling flag is set.
 */
namespace ZenviNia.Structure.SpaceGass
{
    public class SGAnalysisTaskBuckling : SGAnalysisTask
    {
        /// <summary>
        /// This is the number of buckling modes written into the command. It defaults to 1 when the
        /// parameterless constructor is used.
        /// </summary>
        internal int NumModes = 1;
        internal SGEIGENTHEORY EigenTheory;
        internal bool AxialNonlinear;
        internal bool StabilizeNodes;
        internal double Tolerance = 0.01;
        internal double UpperLoadFactor = 1000;
        internal double LowerLoadFactor = 0.01;
        public SGAnalysisTaskBuckling() { }
        /// <summary>
        /// Copies each argument onto a field. TensionCompEffects and TensionIterations are
        /// inherited from SGAnalysisTask, while the case filter and solver options go to the base
        /// constructor.
        /// </summary>
        public SGAnalysisTaskBuckling(SGTaskFilter caseFilter, int nummodes, SGTENSIONCOMPEFFECTS tensCompEffects, int tensionIterations, double tol, double upperloadfac, double lowerloadfac, bool axialnonlinear, bool stabilizenodes, SGEIGENTHEORY eigenTheory, SGSolverOptions options):base(caseFilter, options)
        {
            TensionCompEffects = tensCompEffects;
            TensionIterations = tensionIterations;
            EigenTheory = eigenTheory;
            AxialNonlinear = axialnonlinear;
            StabilizeNodes = stabilizenodes;
            Tolerance = tol;
            UpperLoadFactor = upperloadfac;
            LowerLoadFactor = lowerloadfac;
            NumModes = nummodes;
        }
        /// <summary>
        /// This is an overload and not an override, so only callers that pass a version, such as
        /// the script builder, get buckling text. The v12_85 branch uses the parameterless
        /// base.ToString(), and the default branch embeds the same base text inside the DESC
        /// braces.
        /// </summary>
        public string ToString(SGScriptBuilder.SGVERSION version)
        {
            string ans = "";
            switch (version)
            {
                // In this format none of the buckling-specific fields reach the output.
                case SGScriptBuilder.SGVERSION.v12_85:
                    ans += StringTable.GetString(14042) + base.ToString();
                    break;
                // v12, v13 and v14 all take this branch. Underscores in the effect name become
                // spaces, so No_Reversal is written as "No Reversal". AxialNonlinear writes NONLIN
                // when true and a table string when false.
                default:
                    // Tolerance, the load factor bounds and StabilizeNodes are stored on the task
                    // but do not appear in this text. The tension iteration count is appended only
                    // for No_Reversal, Gradually_Activated, REVERSAL_AFTER and RevOpt.
                    ans += "    ST_ADD_CASE TYPE = BUCKLING DESC = {" + base.ToString() + StringTable.GetString(13885) + TensionCompEffects.ToString().Replace('_', ' ') + (TensionCompEffects == SGTENSIONCOMPEFFECTS.No_Reversal || TensionCompEffects == SGTENSIONCOMPEFFECTS.Gradually_Activated || TensionCompEffects == SGTENSIONCOMPEFFECTS.REVERSAL_AFTER || TensionCompEffects == SGTENSIONCOMPEFFECTS.RevOpt ? StringTable.GetString(13843) + TensionIterations.ToString() : "") + StringTable.GetString(13841) + NumModes.ToString() + StringTable.GetString(13855) + EigenTheory.ToString() + StringTable.GetString(13935) + (AxialNonlinear ? "NONLIN" : StringTable.GetString(13945)) + "}";
                    break;
            }
            SolverOptions.ToString(version);
            return ans;
        }
        /// <summary>
        /// EigenTheory is written by its member name, so renaming a member changes the script text.
        /// </summary>
        public enum SGEIGENTHEORY { SignCount, Classic, INVERSEVECTOR, UNKNOWN };
    }
}
