/*
 * Represents steel design code settings as four flags and writes them as script text for a format
 * version. The abstract base stores the flags and routes a plain ToString() to the v14 form, while
 * SG4100DesignCode supplies the version-specific text.
 */
using ZenviNia.Structure;
namespace ZenviNia.Structure.SpaceGass
{
	public abstract class SGSteelDesignCode
    {
		internal bool Design = true, ConsiderEccentric = true, ConvertCompToPrincipal = true, KtForTensionMembers = true;
		public SGSteelDesignCode(bool design, bool considereccentric, bool convertcomptoprincipal, bool ktfortensionmembers)
		{
			Design = design;
			ConsiderEccentric = considereccentric;
			ConvertCompToPrincipal = convertcomptoprincipal;
			KtForTensionMembers = ktfortensionmembers;
		}
		public override string ToString()
		{
			return ToString(SGScriptBuilder.SGVERSION.v14);
		}
		/// <summary>
		/// SGSteelDesignTask.ToString(version) calls this to start its line.
		/// </summary>
		internal abstract string ToString(SGScriptBuilder.SGVERSION version);
	}
	public class SG4100DesignCode : SGSteelDesignCode
	{
        public SG4100DesignCode(bool design, bool considereccentric, bool convertcomptoprincipal, bool ktfortensionmembers) : base(design, considereccentric, convertcomptoprincipal, ktfortensionmembers)
        { }
		public override string ToString()
		{
			return ToString(SGScriptBuilder.SGVERSION.v14);
		}
		/// <summary>
		/// With the flags SGSteelDesignTask uses by default (false, true, true, true), v14 gives
		/// "41 1 0 1 1 1".
		/// </summary>
		internal override string ToString(SGScriptBuilder.SGVERSION version)
		{
			// Only formats newer than v12 carry a code line; older ones get "0". Each of the four
			// flags is written from its stored setting.
			if(version > SGScriptBuilder.SGVERSION.v12)
   			    return "41 1 " + (Design ? "1" : "0") + " " + (ConsiderEccentric ? "1" : "0") + " " + (ConvertCompToPrincipal ? "1" : "0") + " " + (KtForTensionMembers ? "1" : "0");
    		return "0";
		}
	}
}
