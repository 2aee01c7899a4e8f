/*
 * Represents one rule of a filter, a typed value list with limits and flags, and converts it to
 * and from text. Records are read from tab-separated lines or comma-delimited definitions, both
 * passed through FromFields, and ToString writes them back as tab-separated text.
 * GetIdsFromValueList expands a list such as "1,4-6" into IDs, and retractList compresses IDs back
 * into that range form.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenviNia.Structure.SpaceGass
{
	public class SGSubFilter : StructObj
	{
		public bool Enabled = true, Exclusion = false;
		/// <summary>
		/// MEMBER and Section are aliases with the same values as Members and Sections.
		/// </summary>
		public enum FilterType { Node, Members, Plate, Sections, Plate_Thick, Materials, Steel_Members, Steel_Connections, Plate_Strips, Plate_Cuts, XAxis_Limit, YAxis_Limit, ZAxis_Limit, MEMBER = Members, Section = Sections }
		public string ValueList = "";
		public double StartLimitValue, FinishLimitValue;
		public FilterType SubFilterType = new FilterType();
		public SGSubFilter()
		{
		}
		public SGSubFilter(int filterIndex, string filterName, bool check, string valueList, double startLimitVal, double finishLimitVal, FilterType subfiltertype): base(filterIndex, filterName)
		{
			Enabled = check;
			ValueList = valueList;
			StartLimitValue = startLimitVal;
			FinishLimitValue = finishLimitVal;
			SubFilterType = subfiltertype;
		}
		internal static SGSubFilter ParseLine(string a)
		{
			// Splits on tabs and drops empty pieces, then strips quotes, so quoted values come out as
			// bare fields.
			string[] strArray1 = a.Split("\t".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
			List<string> strList = new List<string>();
            foreach (string s in strArray1)
                strList.Add(s.Trim().Trim('"'));
			return FromFields(strList);
		}
		internal static SGSubFilter Parse(string strDef)
		{
			return FromFields(TextFields.commaDelimitedSplit(strDef));
		}
		/// <summary>
		/// Field order is ID, type, name, enabled, value list, start limit, finish limit, exclusion.
		/// At least three fields are required. Once a sixth field is present, a seventh must be present too.
		/// </summary>
		internal static SGSubFilter FromFields(List<string> fields)
		{
			if (int.TryParse(fields[0], out int num))
			{
				SGSubFilter sgSubfilter = new SGSubFilter { ID = num };
				// The type field may be a name or a number, since ToString writes the number. On a
				// failed parse, SubFilterType becomes Node, the enum's default.
				Enum.TryParse(fields[1], out sgSubfilter.SubFilterType);
				sgSubfilter.Name = fields[2];
				if (fields.Count > 3)
				{
					// Only the value 1 enables the subfilter, and a non-numeric field throws.
					sgSubfilter.Enabled = int.Parse(fields[3]) == 1;
					if (fields.Count > 4)
					{
						sgSubfilter.ValueList = fields[4];
						if (fields.Count > 5)
						{
							sgSubfilter.StartLimitValue = double.Parse(fields[5], ggBasic.ni);
							sgSubfilter.FinishLimitValue = double.Parse(fields[6], ggBasic.ni);
							if (fields.Count > 7)
								sgSubfilter.Exclusion = int.Parse(fields[7]) == 1;
						}
					}
				}
				return sgSubfilter;
			}
			return null;
		}
		public override string ToString()
		{
			// The type is written as its integer, and the value list is always quoted, as "" when
			// empty, matching what ParseLine reads.
			int num = (int)SubFilterType;
			string str = ID.ToString() + "\t" + num.ToString() + "\t" + Name + (Enabled ? "\t1" : "\t0") + (string.IsNullOrEmpty(ValueList) ? "\t\"\"" : "\t\"" + ValueList + "\"") + "\t" + StartLimitValue.ToString(ggBasic.niDOT) + "\t" + FinishLimitValue.ToString(ggBasic.niDOT) + (Exclusion ? "\t1" : "\t0");
			return str;
		}
		/// <summary>
		/// The list is split on commas. A piece with a hyphen is a range whose upper end is clipped
		/// to maximumId, while single IDs are not clipped. Example: "1,4-6" with maximumId 10 gives
		/// 1,4,5,6, and with maximumId 5 gives 1,4,5.
		/// </summary>
		public static List<int> GetIdsFromValueList(string valueList, int maximumId)
		{
			List<int> ids = new List<int>();
			valueList = TextFields.dequoted(valueList);
			string[] excludeSplit = valueList.Split(',');
			foreach (string s in excludeSplit)
			{
				if (!string.IsNullOrEmpty(s))
				{
					if (s.Contains('-'))
					{
						string[] strArray1 = s.Split('-');
						int minimum = int.Parse(strArray1[0]);
						int maximum = Math.Min(maximumId, int.Parse(strArray1[1]));
						if (maximum > minimum)
						{
							IEnumerable<int> seq = Enumerable.Range(minimum, maximum - minimum + 1);
							ids.AddRange(seq);
						}
					}
					else
						ids.Add(int.Parse(s));
				}
			}
			return ids;
		}
		/// <summary>
		/// Sorts the IDs and joins runs of consecutive values as "first-last", so 5,1,2,3,7 sorts
		/// to 1,2,3,5,7 and gives "1-3,5,7". The list must hold at least one ID.
		/// </summary>
		public static string retractList(List<int> ids)
		{
			List<string> list = new List<string>();
			List<int> sortedIDs = ids.OrderBy(x => x).ToList();
			int first = sortedIDs[0];
			int X = first;
			foreach (int i in sortedIDs.Skip(1))
			{
				// X is the last value of the current run; a gap before i closes that run and
				// starts a new one at i.
				int comp = X + 1;
				if (comp != i)
				{
					if (X == first)
						list.Add(first.ToString());
					else
						list.Add(first.ToString() + "-" + X.ToString());
					first = i;
				}
				X = i;
			}
			// The loop never closes the final run, so it is added here.
			if (first == X)
				list.Add(first.ToString());
			else
				list.Add(first.ToString() + "-" + X.ToString());
			return string.Join(",", list);
		}
	}
}
