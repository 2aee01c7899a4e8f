/*
 * Holds solver settings for an analysis and writes them as a fragment of script text for a format
 * version. Formats before v13 get only the enum names of the solver type and optimisation method.
 * Later formats get an OP line that also carries the plate drilling stiffness factor and the
 * plate/shell method, with the optimisation method written through OptimisationNames.
 */
using System.Collections.Generic;
namespace ZenviNia.Structure.SpaceGass
{
	public class SGSolverOptions
	{
		public enum SGSOLVERTYPE { PARADISE, WAVEFRONT, WATCOM, UNSYMMETRIC_SPARSE }
		public enum SGPLATESOLVE { BC, DC }
		public enum SGSOLVEROPTIMIZATIONMETHOD { NONE, AUTO, GEN, LX, LY, LZ, CX, CY, CZ }
		internal static Dictionary<SGSOLVEROPTIMIZATIONMETHOD, string> OptimisationNames = new Dictionary<SGSOLVEROPTIMIZATIONMETHOD, string> { { SGSOLVEROPTIMIZATIONMETHOD.NONE, "NO"}, { SGSOLVEROPTIMIZATIONMETHOD.AUTO, "AUTO" }, { SGSOLVEROPTIMIZATIONMETHOD.LX, "X FIRST" }, { SGSOLVEROPTIMIZATIONMETHOD.LY, "Y FIRST" }, { SGSOLVEROPTIMIZATIONMETHOD.LZ, "Z FIRST" },
		{ SGSOLVEROPTIMIZATIONMETHOD.CX, "X LAST" }, { SGSOLVEROPTIMIZATIONMETHOD.CY, "Y LAST"}, { SGSOLVEROPTIMIZATIONMETHOD.CZ, "Z LAST" } };

		public double mPlateDrillingStiffFactor = 1;
		public SGSOLVEROPTIMIZATIONMETHOD mOptimisationMethod = SGSOLVEROPTIMIZATIONMETHOD.AUTO;
		public SGPLATESOLVE mPlateShellMethod;
		public SGSOLVERTYPE mSolverType;
		public SGSolverOptions()
		{  }
		public override string ToString()
		{
			return ToString(SGScriptBuilder.SGVERSION.v14);
		}
		public string ToString(SGScriptBuilder.SGVERSION version)
		{
			if(version < SGScriptBuilder.SGVERSION.v13 )
                return mSolverType.ToString() + " " + mOptimisationMethod.ToString();
            string optName;
            // GEN has no entry in OptimisationNames, so it falls back to its enum name. With the
            // defaults of PARADISE, factor 1, BC and AUTO, the result is "OP PARADISE 1 BC AUTO 0
            // 1 0".
            if(!OptimisationNames.TryGetValue(mOptimisationMethod, out optName))
                optName = mOptimisationMethod.ToString();
            return "OP " + this.mSolverType.ToString() + " " + mPlateDrillingStiffFactor.ToString(ggBasic.niDOT) + " " + this.mPlateShellMethod.ToString() + " " + optName + " 0 1 0" ;
		}
	}
}
