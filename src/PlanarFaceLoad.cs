/*
 * Holds a uniform planar force on a surface element and converts it between comma-separated record
 * text and the IFC analysis model. ParsePlanarFace reads the axis letter and three pressure
 * components and scales them by force over length squared. ToString writes them back, and
 * ApplyToModel adds the load to the surface members through the load case.
 */
using ZenviNia;
using ZenviNia.Ifc;
using ZenviNia.Structure;
using ZenviNia.Structure.StructLoads;
using Rhino.Geometry;
using System.Collections.Generic;

internal class PlanarFaceLoad : StructLoad2DFace
{
	internal static string PlanarFaceKeyword = StringTable.GetString(11007);

	public PlanarFaceLoad(int a, int b, AxisReference c, Vector3d d) : base(b, a, c, false, d)
	{ }

	public override string ToString()
	{
		string rst = StringTable.GetString(11544);
		switch (mAxisRef)
		{
			case AxisReference.GLOBAL:
				rst = StringTable.GetString(10934);
				break;
			case AxisReference.GLOBAL_PROJECTED:
				rst = StringTable.GetString(10932);
				break;
		}
		string separator = StringTable.GetString(10978);
		// Components are divided by 1000 on output (kN and m); the parser scales them by the file's
		// force over length squared, so a round trip keeps the magnitude.
		return LoadCaseId + separator + mAppliedTo + separator + rst + separator + (LoadVector.X / 1000).ToString(valleBex.niDOT) + separator + (LoadVector.Y / 1000).ToString(valleBex.niDOT) + separator + (LoadVector.Z / 1000).ToString(valleBex.niDOT) + StringTable.GetString(10976);
	}

	internal static PlanarFaceLoad ParsePlanarFace(List<string> a, StructureModel.ScaleFactors b)
	{
		if (a.Count > 0)
		{
			if (string.Compare(a[0], StringTable.GetString(10990), true) == 0)
			{
				var axis = AxisReference.GLOBAL_PROJECTED;
				// As for beam line loads, L means local, A means global, and any other first
				// letter keeps global projected.
				switch (char.ToUpper(a[3].TrimStart()[0]))
				{
					case 'L':
						axis = AxisReference.LOCAL;
						break;
					case 'A':
						axis = AxisReference.GLOBAL;
						break;
				}
				// With a force factor of 1000 and a length factor of 1, a record value of 5
				// becomes 5000 per square metre.
				return new PlanarFaceLoad(int.Parse(a[1].Trim()), int.Parse(a[2].Trim()), axis, b.modelToNewtonsFactor / (b.modelToMetreFactor * b.modelToMetreFactor) * new Vector3d(double.Parse(a[4].Trim(), valleBex.ni), double.Parse(a[5].Trim(), valleBex.ni), double.Parse(a[6].Trim(), valleBex.ni)));
			}
		}
		return null;
	}

	internal static PlanarFaceLoad Parse(string strDef, StructureModel.ScaleFactors scale)
	{
		return ParsePlanarFace(TextFields.commaDelimitedSplit(strDef), scale);
	}
	internal override void ApplyToModel(IfcStructuralAnalysisModel a, IfcStructuralLoadCase b)
	{
		// The vector is passed unchanged for every axis reference; only the global flag, which is
		// false for local loads, tells the receiver how to read it.
		IfcStructuralLoadPlanarForce plf = new IfcStructuralLoadPlanarForce(a.ety) { Name = mName, PlanarForce = LoadVector };
		b.jjn(mName, GetSurfaceMembers(), plf, mAxisRef != AxisReference.LOCAL, mProjected, new System.Collections.Generic.List<int>());
	}
}
