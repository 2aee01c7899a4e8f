/*
 * Reads and writes a beam prestress load record. Parse splits a text line into fields, and
 * ParsePrestress checks the first field against a keyword, converts the force value to newtons
 * with the model's scale factor and builds the load. ToString writes the load back as
 * separator-joined text.
 */
using ZenviNia;
using ZenviNia.Structure;
using ZenviNia.Structure.StructLoads;
using System.Collections.Generic;

internal class BeamPrestressLoad : StructLoadBeamPrestress
{
	internal static string PrestressKeyword = StringTable.GetString(11772);

	public BeamPrestressLoad(int a, int b, double c) : base (a, b, c)
	{ }

	public override string ToString()
	{
		string separator = StringTable.GetString(9018);
		return LoadCaseId + separator + mAppliedTo + separator + LoadValue.ToString(valleBex.niDOT) + StringTable.GetString(9022);
	}

	internal static BeamPrestressLoad Parse(string str, StructureModel.ScaleFactors scale)
	{
		return ParsePrestress(getFields(str), scale);
	}

	internal static BeamPrestressLoad ParsePrestress(List<string> a, StructureModel.ScaleFactors scale)
	{
		if (a != null)
		{
			if (string.Compare(a[0], StringTable.GetString(8973), true) == 0)
			{
				var val = scale.modelToNewtonsFactor * double.Parse(a[3].Trim(), valleBex.niDOT);
				return new BeamPrestressLoad(int.Parse(a[2].Trim()), int.Parse(a[1].Trim()), val);
			}
		}
		return null;
	}
}
