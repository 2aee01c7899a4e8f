/*
 * Defines the generation attributes of a beam point load, and the load itself, which is converted
 * between comma-separated record text and load objects. ParseBeamPoint2 reads the sub load, axis,
 * position mode, position, two scaled vectors and the load category. It also reads five generation
 * fields when the record has more than 14 fields. ToString writes the same order and adds the
 * generation fields only when more than one member is loaded.
 */
using ZenviNia;
using ZenviNia.Structure;
using ZenviNia.Structure.StructLoads;
using Rhino.Geometry;
using System;
using System.Collections.Generic;

namespace ZenviNia.Structure
{
	namespace StructLoads
	{
		/// <summary>
		/// The defaults describe a single load with a sub load step of 1 and no member repetition.
		/// The parameterised constructor leaves NumberOfLoadedMembers and MemberNumberIncrement at
		/// 0.
		/// </summary>
		public class SGLoadBeamPointAttributes : SGLoadAttributes
		{
			public int NumberOfLoadedMembers = 0;
			public int MemberNumberIncrement = 0;
			public int NumberLoadsToBeGenerated = 1;
			public int SubLoadIncrementNumber = 1;
			public double LoadPositionIncrement = 0;

			public SGLoadBeamPointAttributes()
			{ }
			public SGLoadBeamPointAttributes(int subLoad, int loadCategory, int numberOfLoads, int subLoadIncrement, double incrementPosRatio) : base(subLoad, loadCategory)
			{
				NumberLoadsToBeGenerated = numberOfLoads;
				SubLoadIncrementNumber = subLoadIncrement;
				LoadPositionIncrement = incrementPosRatio;
			}
		}
	}
}

internal class BeamPointLoad : StructLoadBeamPoint
{
	internal static string BeamPointKeyword = StringTable.GetString(1567);

	internal Vector3d SecondaryVector;
	internal bool IsPercent = true;
	internal SGLoadBeamPointAttributes PointAttributes;

	/// <summary>
	/// The axis flag maps only to local or global, so a point load never takes the global projected
	/// reference. The position is passed both to the base and to LoadPosition.
	/// </summary>
	public BeamPointLoad(int a, int b, bool c, bool d, double e, Vector3d f, Vector3d g, SGLoadBeamPointAttributes h) : base (b, a, c ? AxisReference.LOCAL : AxisReference.GLOBAL, e, f)
	{
		IsPercent = d;
		LoadPosition = e;
		SecondaryVector = g;
		PointAttributes = h;
	}

	public override string ToString()
	{
		string separator = StringTable.GetString(13862);
		// Positions are written as absolute values, with percent positions times 100, so a sign on
		// the position is lost. An unset vector is written as a single placeholder string instead
		// of three components.
		string st = LoadCaseId + separator + mAppliedTo + separator + PointAttributes.SubLoad + separator + (mAxisRef == 0 ? StringTable.GetString(13837) : StringTable.GetString(13887)) + separator + (IsPercent ? StringTable.GetString(14214) : StringTable.GetString(13896)) + separator + Math.Abs(IsPercent ? 100 * LoadPosition : LoadPosition).ToString(valleBex.niDOT) + separator
			+ (LoadVector.IsValid ? (LoadVector.X / 1000).ToString(valleBex.niDOT) + separator + (LoadVector.Y / 1000).ToString(valleBex.niDOT) + separator + (LoadVector.Z / 1000).ToString(valleBex.niDOT) + separator : StringTable.GetString(15891))
			+ (SecondaryVector.IsValid ? (SecondaryVector.X / 1000).ToString(valleBex.niDOT) + separator + (SecondaryVector.Y / 1000).ToString(valleBex.niDOT) + separator + (SecondaryVector.Z / 1000).ToString(valleBex.niDOT) + separator : StringTable.GetString(15891)) + PointAttributes.LoadCategory;

		// The five generation fields follow only when more than one member is loaded;
		// ParseBeamPoint2 detects them by a field count above 14.
		if (PointAttributes.NumberOfLoadedMembers > 1)
			st += separator + PointAttributes.NumberOfLoadedMembers + separator + PointAttributes.MemberNumberIncrement + separator + PointAttributes.NumberLoadsToBeGenerated + separator + PointAttributes.SubLoadIncrementNumber + separator + Math.Abs(IsPercent ? 100 * PointAttributes.LoadPositionIncrement : PointAttributes.LoadPositionIncrement).ToString(valleBex.niDOT);
		return st;
	}

	internal static BeamPointLoad Parse(string strDef, StructureModel.ScaleFactors scale)
	{
		return ParseBeamPoint2(TextFields.commaDelimitedSplit(strDef), scale);
	}

	internal static BeamPointLoad ParseBeamPoint2(List<string> a, StructureModel.ScaleFactors scale)
	{
		if (a.Count > 0)
		{
			if (string.Compare(a[0], StringTable.GetString(15936), true) == 0)
			{
				var lpAttr = new SGLoadBeamPointAttributes();
				lpAttr.SubLoad = int.Parse(a[3].Trim());
				lpAttr.LoadCategory = int.Parse(a[13].Trim());
				if (a.Count > 14)
				{
					lpAttr.NumberOfLoadedMembers = int.Parse(a[14].Trim());
					lpAttr.MemberNumberIncrement = int.Parse(a[15].Trim());
					lpAttr.NumberLoadsToBeGenerated = int.Parse(a[16].Trim());
					lpAttr.SubLoadIncrementNumber = int.Parse(a[17].Trim());
					// The position increment is parsed as a real number, so a fractional value in the
					// record is read.
					lpAttr.LoadPositionIncrement = double.Parse(a[18].Trim(), valleBex.ni);
				}
				// The first vector is scaled by the force factor alone and the second by force
				// over length. The position is kept as read, with no percent or length scaling.
				return new BeamPointLoad(int.Parse(a[1].Trim()), int.Parse(a[2].Trim()), char.ToUpper(a[4].TrimStart()[0]) == 'L', a[5].TrimStart()[0] == '%', double.Parse(a[6].Trim(), valleBex.ni), scale.modelToNewtonsFactor * new Vector3d(double.Parse(a[7].Trim(), valleBex.ni), double.Parse(a[8].Trim(), valleBex.ni), double.Parse(a[9].Trim(), valleBex.ni)), scale.modelToNewtonsFactor / scale.modelToMetreFactor * new Vector3d(double.Parse(a[10].Trim(), valleBex.ni), double.Parse(a[11].Trim(), valleBex.ni), double.Parse(a[12].Trim(), valleBex.ni)), lpAttr);
			}
		}
		return null;
	}
}
