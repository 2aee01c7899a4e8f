/*
 * Holds a temperature load with top and bottom temperatures and a constant or varying flag, read
 * from and written to comma-separated record text. ParseTemperature applies no unit scaling, so
 * values keep the record's units. ApplyToModel adds a temperature load to the curve members in the
 * non-constant case.
 */
using ZenviNia;
using ZenviNia.Ifc;
using ZenviNia.Structure.StructLoads;
using System.Collections.Generic;

internal class TemperatureLoad : StructLoad
{
	internal double TemperatureTop = 0, TemperatureBottom = 0;
	internal static string TemperatureKeyword = StringTable.GetString(11526);
	internal bool IsConstant = true;

	public TemperatureLoad(int a, bool b, int c, double d, double e, double f) : base (a, c, d)
	{
		IsConstant = b;
		TemperatureTop = e;
		TemperatureBottom = f;
	}

	public override string ToString()
	{
		string separator = StringTable.GetString(11735);
		// The constant or varying keyword is appended directly after mAppliedTo, with no separator
		// before it.
		return LoadCaseId + separator + mAppliedTo + (IsConstant ? StringTable.GetString(11562) : StringTable.GetString(11558)) + LoadValue.ToString(valleBex.niDOT) + separator + TemperatureTop.ToString(valleBex.niDOT) + separator + TemperatureBottom.ToString(valleBex.niDOT);
	}

	internal static TemperatureLoad ParseTemperature(List<string> a)
	{
		if (a.Count > 0)
		{
			if (string.Compare(a[0], StringTable.GetString(11566), true) == 0)
			{
				// IsConstant is set only when the trimmed field matches a keyword exactly. Unlike
				// the record type check, this comparison is case-sensitive.
				return new TemperatureLoad(int.Parse(a[2].Trim()), a[3].Trim() == StringTable.GetString(11582), int.Parse(a[1].Trim()), double.Parse(a[4].Trim(), valleBex.ni), double.Parse(a[5].Trim(), valleBex.ni), double.Parse(a[6].Trim(), valleBex.ni));
			}
		}
		return null;
	}

	internal static TemperatureLoad Parse(string strDef)
	{
		return ParseTemperature(TextFields.commaDelimitedSplit(strDef));
	}

	internal override void ApplyToModel(IfcStructuralAnalysisModel a, IfcStructuralLoadCase b)
	{
		if (IsConstant == false)
		{
			var slu = new IfcStructuralLoadTemperature(a.ety, LoadValue, 0, TemperatureBottom) { Name = mName };
			b.jjm(mName, GetCurveMembers(), slu, true, false, IfcStructuralCurveActivityTypeEnum.CONST, new System.Collections.Generic.List<int>());
		}
	}
}
