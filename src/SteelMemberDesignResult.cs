/*
 * Holds one steel member design row: pass state, section, grade, lengths, governing mode,
 * utilisation ratio and a warning flag, with its ID and governing case passed to the Result base.
 */
using ZenviNia.Structure.Results;

internal class SteelMemberDesignResult : Result
{
	internal bool Pass;
	internal string Section;
	internal int Grade;
	internal double TotalLength;
	internal double SegmentLength;
	internal string CriticalMode;
	internal double Ratio;
	internal bool Warning;
	public SteelMemberDesignResult(int id, int caseId, bool pass, string section, int grade, double totalLength, double segmentLength, string criticalMode, double ratio, bool warning) : base(id, caseId)
	{
		TotalLength = totalLength;
		SegmentLength = segmentLength;
		Pass = pass;
		Section = section;
		Grade = grade;
		CriticalMode = criticalMode;
		Ratio = ratio;
		Warning = warning;
	}
}
