/*
 * Holds a beam line load that can vary along the member and cover only part of it, and converts it
 * between comma-separated record text and the IFC analysis model. ParseBeamUdl reads the axis, the
 * position mode, the start and end positions and the start and end force vectors, scaling them to
 * metres and newtons. ToString writes fields in the same order. ApplyToModel adds one whole-member
 * load when the load is uniform and covers the full span, and otherwise builds a two-point load
 * configuration on the single member it is applied to.
 */
using ZenviNia;
using ZenviNia.Ifc;
using ZenviNia.Structure;
using ZenviNia.Structure.StructLoads;
using Rhino.Geometry;
using System;
using System.Collections.Generic;

internal class BeamUdlLoad : StructLoadBeamUDL
{
	internal static string BeamUdlKeyword = StringTable.GetString(14010);

	internal double StartValue;
	internal double EndValue;
	internal Vector3d SecondaryVector = Vector3d.Unset;
	/// <summary>
	/// When true, StartValue and EndValue are fractions of member length from 0 to 1 rather than
	/// distances; ToString and ApplyToModel both branch on it.
	/// </summary>
	internal bool IsPercent = true;

	public BeamUdlLoad(int a, int b, int c, AxisReference d, bool e, double f, double g, Vector3d h, Vector3d i) : base(b, a, d, false, h)
	{
		Index = c;
		IsPercent = e;
		StartValue = f;
		EndValue = g;
		// An unset second vector falls back to the first, so a record without one gives a constant
		// intensity over the loaded span.
		SecondaryVector = i.IsValid ? i : h;
	}

	public override string ToString()
	{
		string ss = StringTable.GetString(10712);
		switch (mAxisRef)
		{
			case AxisReference.GLOBAL: ss = StringTable.GetString(10531); break;
			case AxisReference.GLOBAL_PROJECTED: ss = StringTable.GetString(10529); break;
		}
		string separator = StringTable.GetString(10537);
		// Percent positions are written times 100, so 0.25 comes out as 25. Force components are
		// interleaved as start X, end X, start Y, end Y, start Z, end Z, which is the field order
		// ParseBeamUdl reads.
		return LoadCaseId + separator + mAppliedTo + separator + Index + separator + ss + separator + (IsPercent ? StringTable.GetString(10543) : StringTable.GetString(10531)) + separator + (IsPercent ? (StartValue * 100).ToString(valleBex.niDOT) : StartValue.ToString(valleBex.niDOT)) + separator + (IsPercent ? (EndValue * 100).ToString(valleBex.niDOT) : EndValue.ToString(valleBex.niDOT))
			+ separator + (LoadVector.X / 1000).ToString(valleBex.niDOT) + separator + (SecondaryVector.X / 1000).ToString(valleBex.niDOT) + separator + (LoadVector.Y / 1000).ToString(valleBex.niDOT) + separator + (SecondaryVector.Y / 1000).ToString(valleBex.niDOT) + separator + (LoadVector.Z / 1000).ToString(valleBex.niDOT) + separator + (SecondaryVector.Z / 1000).ToString(valleBex.niDOT) + StringTable.GetString(10541);
	}

	internal static BeamUdlLoad ParseBeamUdl(List<string> a, StructureModel.ScaleFactors b)
	{
		if (a.Count > 0)
		{
			if (string.Compare(a[0], StringTable.GetString(10502), true) == 0)
			{
				var axis = AxisReference.GLOBAL_PROJECTED;
				// Only the first letter of the axis field counts: L selects local, A selects
				// global, and any other letter keeps the global projected default.
				switch (char.ToUpper(a[4].TrimStart()[0]))
				{
					case 'L':
						axis = AxisReference.LOCAL;
						break;
					case 'A':
						axis = AxisReference.GLOBAL;
						break;
				}
				bool isPercent = a[5].TrimStart()[0] == '%';
				// Percent positions become fractions (25 becomes 0.25), and other positions are
				// scaled to metres; the force vectors below take only the newton factor.
				double startValue = (isPercent ? 0.01 : b.modelToMetreFactor) * double.Parse(a[6].Trim(), valleBex.ni);
				double endValue = (isPercent ? 0.01 : b.modelToMetreFactor) * double.Parse(a[7].Trim(), valleBex.ni);
				Vector3d firstVector = b.modelToNewtonsFactor * new Vector3d(double.Parse(a[8].Trim(), valleBex.ni), double.Parse(a[10].Trim(), valleBex.ni), double.Parse(a[12].Trim(), valleBex.ni));
				Vector3d secondVector = b.modelToNewtonsFactor * new Vector3d(double.Parse(a[9].Trim(), valleBex.ni), double.Parse(a[11].Trim(), valleBex.ni), double.Parse(a[13].Trim(), valleBex.ni));
				return new BeamUdlLoad(int.Parse(a[1].Trim()), int.Parse(a[2].Trim()), int.Parse(a[3].Trim()), axis, isPercent, startValue, endValue, firstVector, secondVector);
			}
		}
		return null;
	}
	internal static BeamUdlLoad Parse(string strDef, StructureModel.ScaleFactors scale)
	{
		return ParseBeamUdl(TextFields.commaDelimitedSplit(strDef), scale);
	}
	internal override void ApplyToModel(IfcStructuralAnalysisModel a, IfcStructuralLoadCase b)
	{
		double tolerance = 1e-06;
		bool FLAG = true;
		Vector3d forceV = LoadVector;
		switch (mAxisRef)
		{
			case AxisReference.LOCAL:
				FLAG = false;
				// Local loads swap components, so (1, 2, 3) is passed on as (1, -3, 2), and the
				// flag passed on below becomes false.
				forceV = new Vector3d(LoadVector.X, -LoadVector.Z, LoadVector.Y);
				break;
		}
		IfcStructuralLoadLinearForce linearLoad = new IfcStructuralLoadLinearForce(a.ety) { Name = mName, LinearForce = forceV };
		// The whole-member shortcut needs percent positions within 0.001 of 0 and 1 and start and
		// end vectors equal within 1e-6. The load then goes to the curve members through the load
		// case, not to one looked-up member.
		if (IsPercent && Math.Abs(StartValue) < 0.001 && Math.Abs(EndValue - 1) < 0.001 && Math.Abs(LoadVector.X - SecondaryVector.X) < tolerance && Math.Abs(LoadVector.Y - SecondaryVector.Y) < tolerance && Math.Abs(LoadVector.Z - SecondaryVector.Z) < tolerance)
		{
			b.jjl(mName, GetCurveMembers(), linearLoad, FLAG, mProjected, new List<int>());
			return;
		}

		ZenviNia.Structure.Elements.StructElem element = ModelContext.Collections.Members[mAppliedTo];
		// Nothing is added when the element is missing or is not analysed as a curve member.
		if (!(element != null && element.mIfcAnalysisMember is IfcStructuralCurveMember))
			return;
		double length = element.AxisLine().Length;
		IfcStructuralLoadLinearForce secondLoad = linearLoad;
		bool ssp = (Math.Abs(LoadVector.X - SecondaryVector.X) < tolerance) && (Math.Abs(LoadVector.Y - SecondaryVector.Y) < tolerance) && (Math.Abs(LoadVector.Z - SecondaryVector.Z) < tolerance);
		// A varying load gets a separate end force object, remapped for local axes in the same way
		// as the start force; a constant load uses linearLoad for both ends.
		if (!ssp)
		{
			if (FLAG)
				secondLoad = new IfcStructuralLoadLinearForce(a.ety, SecondaryVector.X, SecondaryVector.Y, SecondaryVector.Z, 0, 0, 0);
			else
				secondLoad = new IfcStructuralLoadLinearForce(a.ety, SecondaryVector.X, -SecondaryVector.Z, SecondaryVector.Y, 0, 0, 0);
		}
		// Fraction positions are converted to lengths along the member, so 0.2 on a 5 m member gives
		// 1 m.
		IfcStructuralLoadConfiguration slc = new IfcStructuralLoadConfiguration(linearLoad, IsPercent ? StartValue * length : StartValue, secondLoad, IsPercent ? EndValue * length : EndValue);
		new IfcStructuralCurveAction(b, element.mIfcAnalysisMember as IfcStructuralCurveMember, slc, mAxisRef != AxisReference.LOCAL, mProjected, IfcStructuralCurveActivityTypeEnum.LINEAR);
	}

}
