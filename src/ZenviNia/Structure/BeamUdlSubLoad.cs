/*
 * Defines the sub load number and load category shared by beam sub load records, and a beam line
 * load that acts only along the member's local X axis. ParseBeamUdlSub reads a shorter record than
 * the general beam line load, with one intensity component per end, and builds the load through
 * the general constructor.
 */
using ZenviNia;
using ZenviNia.Structure;
using ZenviNia.Structure.StructLoads;
using System.Collections.Generic;

namespace ZenviNia.Structure
{
	namespace StructLoads
	{
		public class SGLoadAttributes
		{
			public int LoadCategory = 0;
			public int SubLoad = 1;

			public SGLoadAttributes()
			{ }
			public SGLoadAttributes(int subLoad, int loadCategory)
			{
				SubLoad = subLoad;
				LoadCategory = loadCategory;
			}
		}
	}
}

internal class BeamUdlSubLoad : BeamUdlLoad
{
	internal static string BeamUdlSubLoadKeyword = StringTable.GetString(14026);

	internal SGLoadAttributes LoadAttributes = new SGLoadAttributes();

	/// <summary>
	/// h must not be null, because its SubLoad is read in the base call to become Index. The
	/// intensities become local X vectors, which the local-axis remap in ApplyToModel keeps on X.
	/// </summary>
	public BeamUdlSubLoad(int a, int b, bool c, double d, double e, double f, double g, SGLoadAttributes h) : base (a, b, h.SubLoad, AxisReference.LOCAL, c, d, e, new Rhino.Geometry.Vector3d(f, 0, 0), new Rhino.Geometry.Vector3d(g, 0, 0))
	{
		LoadAttributes = h;
	}

	public override string ToString()
	{
		string separator = StringTable.GetString(13972);
		return LoadCaseId + separator + mAppliedTo + separator + LoadAttributes.SubLoad + separator + (IsPercent ? StringTable.GetString(13982) : StringTable.GetString(13976)) + separator + (IsPercent ? (StartValue * 100).ToString(valleBex.niDOT) : StartValue.ToString(valleBex.niDOT)) + separator + (IsPercent ? (EndValue * 100).ToString(valleBex.niDOT) : EndValue.ToString(valleBex.niDOT))
				+ separator + (LoadVector.X / 1000).ToString(valleBex.niDOT) + separator + (SecondaryVector.X / 1000).ToString(valleBex.niDOT) + separator + LoadAttributes.LoadCategory + StringTable.GetString(13980);
	}

	internal static BeamUdlSubLoad Parse(string strDef, StructureModel.ScaleFactors scale)
	{
		return ParseBeamUdlSub(TextFields.commaDelimitedSplit(strDef), scale);
	}

	internal static BeamUdlSubLoad ParseBeamUdlSub(List<string> a, StructureModel.ScaleFactors scale)
	{
		if (a.Count < 1)
			return null;
		if (string.Compare(a[0], StringTable.GetString(14060), true) != 0)
			return null;
		var attributes = new SGLoadAttributes();
		attributes.SubLoad = int.Parse(a[3].Trim());
		attributes.LoadCategory = int.Parse(a[9].Trim());
		// A leading percent sign marks positions as relative, converted from percent to a fraction
		// here.
		bool isPercent = a[4].TrimStart()[0] == '%';
		// Intensities are scaled by force over length: with a force factor of 1000 and a length
		// factor of 1, a value of 2 becomes 2000, while a percent position of 50 becomes 0.5.
		double val = isPercent ? 0.01 : scale.modelToMetreFactor;
		return new BeamUdlSubLoad(int.Parse(a[1].Trim()), int.Parse(a[2].Trim()), isPercent, double.Parse(a[5].Trim(), valleBex.ni) * val, double.Parse(a[6].Trim(), valleBex.ni) * val, double.Parse(a[7].Trim(), valleBex.ni) * (scale.modelToNewtonsFactor / scale.modelToMetreFactor), double.Parse(a[8].Trim(), valleBex.ni) * (scale.modelToNewtonsFactor / scale.modelToMetreFactor), attributes);
	}
}
