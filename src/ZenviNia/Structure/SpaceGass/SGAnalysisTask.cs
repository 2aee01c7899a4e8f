/*
 * Models a static linear analysis step and renders it as one line of analysis script text for a
 * chosen format version. The abstract SGAnalysisTask holds the case filter, the solver options and
 * the tension/compression settings, and its ToString(version) yields only the case text from
 * CaseFilter. SGAnalysisTaskStaticLinear wraps that case text with the analysis keywords and the
 * tension and load-step iteration counts, then appends SolverOptions.ToString(version). Calls
 * without a version use v14.
 */
using System;
namespace ZenviNia.Structure.SpaceGass
{
    public abstract class SGAnalysisTask
    {
        public enum SGANALYSISTYPEOLD { LIN, SSF, SSR, FSF, FSR, FTR, LSF, LSR, LTR, LINEAR, FIRST_ORDER_TENSION_COMPR_ONLY, FIRST_ORDER_TENSION_COMPR_AND_LOAD, SECOND_ORDER_GEO_STIFF_TENSION_COMPR_ONLY, SECOND_ORDER_GEO_STIFF_TENSION_COMPR_AND_LOAD, P_DELTA_TENSION_COMPR_ONLY, P_DELTA_TENSION_COMPR_AND_LOAD, P_DDELTA_GEO_STIFF_TENSION_COMPR_ONLY, P_DDELTA_GEO_STIFF_TENSION_COMPR_AND_LOAD, NL_TAN_INITIAL, NL_TANL_TANGENTL, NL_TAN_MODIFIED, NL_TAN_MODIFIED_TANGENTL, NL_TAN_MODIFIED_TANGENT_TANGENTL, NL_BFGS, NL_BFGS_TANGENTL, NL_BFGS_TANGENT_TANGENTL}
		internal int TensionIterations = 0;
		public SGAnalysisTask.SGANALYSISTYPEOLD mAnalysisTypeOLD;
		internal SGTaskFilter CaseFilter = new SGTaskFilter();
		internal int LoadStepIterations = 30;
		internal SGSolverOptions SolverOptions = new SGSolverOptions();
		internal SGTENSIONCOMPEFFECTS TensionCompEffects = SGTENSIONCOMPEFFECTS.Activated;
		public enum SGTENSIONCOMPEFFECTS { Activated, Deactivated, No_Reversal, Gradually_Activated, ACTIVATED, DEACTIVATED, NONE, REVERSAL_AFTER, RevOpt }
		public SGAnalysisTask()
		{}
		/// <summary>
		/// Stores the given filter and options as they are, so TensionCompEffects,
		/// TensionIterations and LoadStepIterations keep their field defaults of Activated, 0 and
		/// 30.
		/// </summary>
		public SGAnalysisTask(SGTaskFilter caseFilter, SGSolverOptions solverOptions)
		{
			CaseFilter = caseFilter;
			SolverOptions = solverOptions;
		}
		public override string ToString()
		{
			return ToString(SGScriptBuilder.SGVERSION.v14);
		}
		public string ToString(SGScriptBuilder.SGVERSION version)
        {
			return CaseFilter.CaseText(version);
        }
    }
    public class SGAnalysisTaskStaticLinear : SGAnalysisTask
    {
		internal SGAnalysisTask.SGANALYSISTYPEOLD AnalysisType = SGAnalysisTask.SGANALYSISTYPEOLD.LIN;
		public SGAnalysisTaskStaticLinear()
		{}
		public SGAnalysisTaskStaticLinear(SGTaskFilter caseFilter, SGAnalysisTask.SGTENSIONCOMPEFFECTS tensCompEffects, int tensionIterations, int loadStepIterations, SGSolverOptions options) : base(caseFilter, options)
		{
			TensionCompEffects = tensCompEffects;
			TensionIterations = tensionIterations;
			LoadStepIterations = loadStepIterations;
		}
		/// <summary>
		/// Overridden so that a plain ToString() gives the full analysis line, because the base
		/// ToString() reaches only the base ToString(version) and returns just the case text.
		/// </summary>
		public override string ToString()
		{
			return ToString(SGScriptBuilder.SGVERSION.v14);
		}
		public string ToString(SGScriptBuilder.SGVERSION version)
		{
			string s = "";
			// Newer formats use the LST line, and the tension iteration count is written only for
			// No_Reversal, Gradually_Activated, REVERSAL_AFTER and RevOpt; for example, v14 with
			// No_Reversal, 5 tension iterations and 30 load-step iterations gives "LST " + case
			// text + " 0 No Reversal 0 5 0 LOAD_STEP_INC_ITERATIONS 30 ".
			if (version>SGScriptBuilder.SGVERSION.v12)
				s += "LST " + base.ToString(version) + " 0 " + TensionCompEffects.ToString().Replace('_', ' ') + (TensionCompEffects == SGAnalysisTask.SGTENSIONCOMPEFFECTS.No_Reversal || TensionCompEffects == SGAnalysisTask.SGTENSIONCOMPEFFECTS.Gradually_Activated || TensionCompEffects == SGAnalysisTask.SGTENSIONCOMPEFFECTS.REVERSAL_AFTER || TensionCompEffects == SGAnalysisTask.SGTENSIONCOMPEFFECTS.RevOpt ?  " 0 " + TensionIterations.ToString() : "")+ " 0 LOAD_STEP_INC_ITERATIONS " + LoadStepIterations.ToString() + " ";
			else
			{
				s += "ASM \"Static Analysis\" ";
				s += base.ToString(version);
				// TensionIterations is encoded here: 0 gives "-1", any negative value gives "-2",
				// and a positive count n gives "0  TENSION_EFFECT_ITERATIONS n".
				s += (TensionIterations < 1 ? (TensionIterations == 0 ? "-1" : "-2") : (("0  TENSION_EFFECT_ITERATIONS " + TensionIterations.ToString()))) + " 0 ";
			}
			// Both branches end with the solver options text, so the result always finishes with
			// SolverOptions.ToString(version).
			s += SolverOptions.ToString(version);
			return s;
		}
	}
}
