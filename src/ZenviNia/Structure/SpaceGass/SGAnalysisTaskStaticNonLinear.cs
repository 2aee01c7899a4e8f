/*
 * Holds the settings for a nonlinear static analysis and renders them as one line of solver script
 * text per version. For v12_85 it builds a !SOLVEASTATIC command. Its bracket code comes from
 * SolveNonLinearAnalysisType, which joins the first letters of the solver theory, matrix and
 * loading names and parses the result as an SGANALYSISTYPEOLD. Other versions write the tension
 * effect, step count and method, iterations per step, solver, matrix, loading and convergence into
 * one underscore-joined text. The parameterless ToString produces the v14 form.
 */
using System;

namespace ZenviNia.Structure.SpaceGass
{
    public class SGAnalysisTaskStaticNonLinear : SGAnalysisTask
    {
        internal SGNONLINEARSTEPMETHOD StepMethod;
        internal SGNONLINEARSOLVERTHEORY SolverTheory;
        /// <summary>
        /// Defaults to Tangent for objects built with the parameterless constructor.
        /// </summary>
        internal SGMATRIX Matrix = SGMATRIX.Tangent;
        internal SGLOADING Loading;
        internal SGANALYSISTYPEOLD AnalysisType = SGANALYSISTYPEOLD.SSR;
        internal int LoadSteps = 1;
        /// <summary>
        /// Stored as a fraction and written as a percentage, so 0.99 appears as 99.
        /// </summary>
        internal double Convergence = 0.99;
        public SGAnalysisTaskStaticNonLinear() { }
        public SGAnalysisTaskStaticNonLinear(SGTaskFilter caseFilter, SGTENSIONCOMPEFFECTS tensCompEffects, int tensionIterations, SGNONLINEARSTEPMETHOD stepmethod, int loadSteps, int itsPerLoadStep, SGNONLINEARSOLVERTHEORY solverTheory, SGMATRIX matrix, SGLOADING loadingType, double convergence, SGSolverOptions solverOptions):base(caseFilter, solverOptions)
        {
            TensionCompEffects = tensCompEffects;
            TensionIterations = tensionIterations;
            LoadStepIterations = itsPerLoadStep;
            StepMethod = stepmethod;
            SolverTheory = solverTheory;
            Matrix = matrix;
            Loading = loadingType;
            LoadSteps = loadSteps;
            LoadStepIterations = itsPerLoadStep;
            Convergence = convergence;
        }
        /// <summary>
        /// Plain string conversion of this task always yields the v14 format.
        /// </summary>
        public override string ToString() { return ToString(SGScriptBuilder.SGVERSION.v14); }
        public string ToString(SGScriptBuilder.SGVERSION version)
        {
            string ans = "";
            switch (version)
            {
                case SGScriptBuilder.SGVERSION.v12_85:
                     ans = "!SOLVEASTATIC[" + SolveNonLinearAnalysisType(SolverTheory, Matrix, Loading).ToString() + StringTable.GetString(13978);
                     ans += base.ToString();
                     // A TensionIterations value of 0 selects one fixed string and a negative
                     // value selects another. A value of 1 or more writes a label followed by the
                     // count, so 5 appends the label then "5".
                     ans += (TensionIterations < 1 ? (TensionIterations == 0 ? StringTable.GetString(13563) : StringTable.GetString(13902)) : StringTable.GetString(13860) + TensionIterations.ToString()) + StringTable.GetString(13978);
                     // AnalysisType is compared to zero by its underlying enum value. Only when it
                     // is above zero are the load steps, the iterations per step and the
                     // convergence percentage appended.
                     if (AnalysisType > 0)
                         ans += StringTable.GetString(13567) + LoadSteps.ToString() + StringTable.GetString(14688) + LoadStepIterations.ToString() + StringTable.GetString(14698) + (Convergence * 100).ToString();
                    break;
                default:
                     // Only the four listed effects add an iteration count. With 10 steps, Linear,
                     // 20 iterations, Small, Tangent, Full and 0.99, the tail reads
                     // "_NONLINEAR_10*Linear/20_SOL=Small_MAT=Tangent_LOAD=Full_CONV=99}". The
                     // text then ends with a newline, and the script builder adds another after
                     // it.
                     ans = StringTable.GetString(14700) + base.ToString() + StringTable.GetString(14671) + TensionCompEffects.ToString().Replace('_', ' ') + (TensionCompEffects == SGTENSIONCOMPEFFECTS.No_Reversal || TensionCompEffects == SGTENSIONCOMPEFFECTS.Gradually_Activated || TensionCompEffects == SGTENSIONCOMPEFFECTS.REVERSAL_AFTER || TensionCompEffects == SGTENSIONCOMPEFFECTS.RevOpt ? StringTable.GetString(13978) + TensionIterations.ToString() : "") + "_NONLINEAR_" + LoadSteps.ToString() + "*" + StepMethod.ToString() + "/" + LoadStepIterations.ToString() + "_SOL=" + SolverTheory.ToString() + "_MAT=" + Matrix.ToString() + "_LOAD=" + Loading.ToString() + "_CONV=" + (Convergence * 100).ToString(ggBasic.ni) + "}" + "\n";
                    break;
            }
            SolverOptions.ToString(version);
            return ans;
        }
        /// <summary>
        /// Example: Small, Tangent and Full give "STF". If no SGANALYSISTYPEOLD member has that
        /// name, Enum.TryParse returns false and the result is the enum's default value.
        /// </summary>
        private SGANALYSISTYPEOLD SolveNonLinearAnalysisType(SGNONLINEARSOLVERTHEORY solverTheory, SGMATRIX matrix, SGLOADING loading) { SGANALYSISTYPEOLD ans; Enum.TryParse((solverTheory.ToString().Substring(0, 1) + matrix.ToString().Substring(0, 1) + loading.ToString().Substring(0, 1)).ToUpper(), out ans); return ans; }
        /// <summary>
        /// Member names in these enums are written verbatim into the v14 text. Their first letters
        /// also feed the v12_85 type code, so renaming a member can change either output.
        /// </summary>
        public enum SGNONLINEARSTEPMETHOD { Linear, Parabolic, File, MANUAL, AUTO, CONSTANTINCREMENT };
        public enum SGNONLINEARSOLVERTHEORY { Small, Finite, Large, FIRST_ORDER, SECOND_ORDER_GEOMETRIC_STIFFNESS, P_DELTA, NEWTONRAPHSON, MODIFIEDNEWTONRAPHSON, BFGS };
        public enum SGMATRIX { Secant, Tangent, FIRST_ORDER, TANGENTINITIAL, SECOND_ORDER_GEOMETRIC_STIFFNESS, TANGENTTANGENT };
        public enum SGLOADING { Full, Residual, EXCLUDED, INCLUDED, LOADCASECOMBINATION, INCREMENTAL };
    }
}
