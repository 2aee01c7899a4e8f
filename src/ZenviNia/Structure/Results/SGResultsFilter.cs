/*
 * Builds a utilisation summary from the steel design rows held in a results store. For each
 * requested element ID it takes the first design row with that ID and skips IDs that have none.
 * Each found row appends its fields to a set of parallel lists, so index i in every list refers to
 * the same member. The method also tracks the smallest and largest ratio, resolves each row's case
 * ID to a load combination or a load case, and hands the lists to a
 * SGResultsSetUtilisationSummary.
 */
using System.Collections.Generic;
using System.Linq;
using ZenviNia.Structure.StructLoads;
namespace ZenviNia.Structure.Results
{
	public class SGResultsExtractUtilisationSummarySet : ResultsExtract
	{
		public SGResultsExtractUtilisationSummarySet(List<int> ids, StructureAnalysisModel model) : base(ids, model) { }
		internal override object CreateResultObject(SGResultsStore store, string set)
		{
			List<int> members = new List<int>();
			List<bool> pass = new List<bool>();
			List<string> sections = new List<string>();
			List<int> grades = new List<int>();
			List<double> totallength = new List<double>();
			List<double> segmentlength = new List<double>();
			List<double> ratios = new List<double>();
			List<string> criticalmode = new List<string>();
			List<bool> warnings = new List<bool>();
			List<StructLoadAggregate> cases = new List<StructLoadAggregate>();
			// -1 means no ratio has been seen yet, and both values stay -1 when no ID matches.
			// While a value is below zero the next ratio replaces it, so ratios 0.8, 0.5 and 1.2
			// give min 0.5 and max 1.2.
			double min = -1, max = -1;
			foreach (int id in ElementIds)
			{
				SteelMemberDesignResult nodeResult = store.SteelMemberDesigns.Where(x => x.mID == id).FirstOrDefault();
				if (nodeResult == null)
					continue;
				min = min < 0 ? nodeResult.Ratio : min < nodeResult.Ratio ? min : nodeResult.Ratio;
				max = max < 0 ? nodeResult.Ratio : max > nodeResult.Ratio ? max : nodeResult.Ratio;
				members.Add(id);
				pass.Add(nodeResult.Pass);
				sections.Add(nodeResult.Section);
				grades.Add(nodeResult.Grade);
				totallength.Add(nodeResult.TotalLength);
				segmentlength.Add(nodeResult.SegmentLength);
				// The same case ID is looked up in both the load case and load combination tables.
				// A combination takes priority over a case, and null is added when both lookups
				// give null, so cases stays aligned with the other lists.
				StructLoadAggregate case1 = Model.mStructLoad_Database.mAggregateLoadCases[nodeResult.mCase];
				StructLoadAggregate case2 = Model.mStructLoad_Database.mAggregateLoadCombinations[nodeResult.mCase];
				if (case2 != null)
					cases.Add(case2);
				else if (case1 != null)
					cases.Add(case1);
				else
					cases.Add(null);

				ratios.Add(nodeResult.Ratio);
				criticalmode.Add(nodeResult.CriticalMode);
				warnings.Add(nodeResult.Warning);
			}
			// The result name and unit come from the string table. Max is passed before min, which
			// matches the constructor's parameter order.
			return new SGResultsSetUtilisationSummary(members, StringTable.GetString(23135), StringTable.GetString(23433), sections, grades, cases, pass, ratios, totallength, segmentlength, criticalmode, warnings, max, min);
		}
	}
	public class SGResultsSetUtilisationSummary : ResultSet
	{
		public List<string> mCriticalModes = new List<string>();
		public List<string> mSections = new List<string>();
		public List<int> mGrades = new List<int>();
		public List<double> mTotalLengths = new List<double>();
		public List<double> mSegmentLengths = new List<double>();
		public List<double> mRatios = new List<double>();
		public List<StructLoadAggregate> mCases = new List<StructLoadAggregate>();
		public List<bool> mPassList = new List<bool>();
		public List<bool> mWarningList = new List<bool>();
		public double mMax;
		public double mMin;
		public SGResultsSetUtilisationSummary() { }
		/// <summary>
		/// The fields keep the passed list objects, so later changes to those lists show through in
		/// this set.
		/// </summary>
		public SGResultsSetUtilisationSummary(List<int> ids, string result, string unit, List<string> sections, List<int> grades, List<StructLoadAggregate> cases, List<bool> pass, List<double> ratios, List<double> totallength, List<double> segmentlength, List<string> criticalmode, List<bool> warnings, double max, double min) : base(ids, result, unit)
		{
			mSections = sections;
			mGrades = grades;
			mMax = max;
			mMin = min;
			mCases = cases;

			mPassList = pass;
			mTotalLengths = totallength;
			mSegmentLengths = segmentlength;
			mRatios = ratios;
			mCriticalModes = criticalmode;
			mWarningList = warnings;
		}
	}
}
