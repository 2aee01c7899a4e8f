/*
 * Plain data holders for imported analysis results: vector maps keyed by ID, member actions stored
 * as station rows, and dynamic frequency and mode-shape rows. MemberActionResult and
 * DynamicModeShapeResult pass their ID and case to the Result base, while DynamicFrequencyResult
 * keeps its own case and mode numbers.
 */
using System.Collections.Generic;
using ZenviNia.Structure.Results;

internal class VectorMap
{
	internal int Key;
	internal Dictionary<int, Rhino.Geometry.Vector3d> Vectors = new Dictionary<int, Rhino.Geometry.Vector3d>();
	/// <summary>
	/// The passed dictionary replaces the empty one created by the field initialiser, so the map
	/// holds the caller's dictionary itself.
	/// </summary>
	public VectorMap(int id, Dictionary<int, Rhino.Geometry.Vector3d> disps)
	{
		Key = id;
		Vectors = disps;
	}
}
internal class MemberActionResult : Result
{
	internal List<MemberAction> MemberActions;
	/// <summary>
	/// The case comes first here but is handed to the base as (id, lc), so callers must pass the
	/// case before the ID.
	/// </summary>
	internal MemberActionResult(int lc, int id, List<MemberAction> res) : base(id, lc)
	{
		MemberActions = res;
	}
}
internal class MemberAction
{
	internal double Station;
	/// <summary>
	/// Holds six values per station in constructor argument order; the parameterless constructor
	/// leaves this null.
	/// </summary>
	internal double[] ActionValues;
	public MemberAction()
	{ }
	public MemberAction(double station, double value1, double value2, double value3, double value4, double value5, double value6)
	{
		Station = station;
		ActionValues = new double[] { value1, value2, value3, value4, value5, value6 };
	}
}
internal class DynamicFrequencyResult
{
	internal int CaseNumber;
	internal int ModeNumber;
	internal double Frequency;
	internal int Iterations;
	internal double ModalMass;
	internal double Participation;
	internal Rhino.Geometry.Vector3d Direction;
	public DynamicFrequencyResult(int lc, int mode, double fq, double mass, double ratio, int iterations, Rhino.Geometry.Vector3d bias)
	{
		CaseNumber = lc;
		ModeNumber = mode;
		Frequency = fq;
		ModalMass = mass;
		Participation = ratio;
		Iterations = iterations;
		Direction = bias;
	}
}
internal class DynamicModeShapeResult : Result
{
	internal int ModeNumber;
	/// <summary>
	/// Stays Unset only until the constructor overwrites it with the parsed vector.
	/// </summary>
	internal Rhino.Geometry.Vector3d Translation = Rhino.Geometry.Vector3d.Unset;
	internal Rhino.Geometry.Vector3d Rotation = Rhino.Geometry.Vector3d.Unset;
	public DynamicModeShapeResult(int id, int lc, int mode, Rhino.Geometry.Vector3d trans, Rhino.Geometry.Vector3d rot) : base(id, lc)
	{
		ModeNumber = mode;
		Translation = trans;
		Rotation = rot;
	}
}
