/*
 * Holds analysis output as plain data objects. ResultSet carries a case label, a list of IDs, a
 * result name and a unit, and its subclasses add their own fields: nodal vectors, positions and
 * values along 1D elements, 2D element values, principal stresses, utilisation figures, modal and
 * buckling tables, and storey or diaphragm forces. Constructors store the lists they are given by
 * reference, so the caller and the object share them afterwards. Some ToString overrides join
 * fields with tabs. A separate Result base, with an integer ID and case, serves single-item
 * records such as node displacements.
 */
using System.Collections.Generic;
using Rhino.Geometry;
using ZenviNia.Structure.StructLoads;
using System.Windows.Forms;

namespace ZenviNia.Structure.Results
{
    /// <summary>
    /// Base for every named result table. Subclasses fill mCase, mIDs, mResult and mUnit through
    /// the base constructors.
    /// </summary>
    public class ResultSet
    {
		/// <summary>
		/// Case label as text. This is a string, unlike Result.mCase, which is an int.
		/// </summary>
		public string mCase;
		/// <summary>
		/// Starts as an empty list, but the ID-taking constructors replace it with the caller's
		/// list rather than copying into it.
		/// </summary>
		public List<int> mIDs = new List<int>();
		public string mResult, mUnit;
		/// <summary>
		/// Produces "result&lt;TAB&gt;case&lt;TAB&gt;unit". A null field adds nothing to the
		/// string, so a missing case gives two adjacent tabs.
		/// </summary>
		public override string ToString() { return mResult + '\t' + mCase + '\t' + mUnit; }
		public ResultSet() { }
		public ResultSet(string result, string unit) { mResult = result; mUnit = unit; }
        public ResultSet(List<int> ids, string result, string unit) { mIDs = ids; mResult = result; mUnit = unit; }
        public ResultSet(List<int> ids, string caseID, string result, string unit) { mIDs = ids; mCase = caseID; mResult = result; mUnit = unit;  }
    }
	/// <summary>
	/// Reaction totals: three forces, three moments and a Centre point.
	/// </summary>
	public class ResultBaseReaction : ResultSet
	{
		public double RX, RY, RZ, MX, MY, MZ;
		public Point3d Centre;
		public ResultBaseReaction() { }
		/// <summary>
		/// Passes a fresh empty ID list, so mIDs is never shared and never null for reactions built
		/// this way.
		/// </summary>
		public ResultBaseReaction(string caseID, string result, string unit, double rx, double ry, double rz, double mx, double my, double mz, Point3d g) : base(new List<int>(), caseID, result, unit)
		{ RX = rx; RY = ry; RZ = rz; MX = mx; MY = my; MZ = mz;	Centre = g;	}
	}
	/// <summary>
	/// Buckling output held as parallel lists, one entry per mode, alongside the load aggregates it
	/// covers.
	/// </summary>
	public class ResultSetBucklingFactors : ResultSet
	{
		public List<StructLoadAggregate> mCases = new List<StructLoadAggregate>();
		public List<int> mModes = new List<int>();
		public List<double> mLoadFactor = new List<double>(), mTolerance = new List<double>();
		public List<int> mInterations = new List<int>();
		public List<StructNode> mNodeMaxTrans = new List<StructNode>();
		public List<AXIS> mTransAxis = new List<AXIS>();
		public List<StructNode> mNodeMaxRot = new List<StructNode>();
		public List<AXIS> mRotAxis = new List<AXIS>();
		/// <summary>
		/// The parameterless form sets only the result name; every list stays empty.
		/// </summary>
		public ResultSetBucklingFactors() { mResult = "Buckling factors"; }
		/// <summary>
		/// Unlike most subclasses, this does not chain to an ID-taking base constructor, so mCase
		/// and mUnit stay null and mIDs stays empty.
		/// </summary>
		public ResultSetBucklingFactors(string result, List<StructLoadAggregate> loadcases, List<int> modes, List<double> loadfactor, List<double> tolerance, List<int> iterations, List<StructNode> maxtrans, List<AXIS> transaxis, List<StructNode> maxrot, List<AXIS> rotaxis)
		{ mResult = result; mCases = loadcases; mModes = modes; mLoadFactor = loadfactor; mTolerance = tolerance; mInterations = iterations; mNodeMaxTrans = maxtrans; mNodeMaxRot = maxrot; mRotAxis = rotaxis; mTransAxis = transaxis; }
	}
	/// <summary>
	/// Modal analysis output held as parallel per-mode lists. Each mode-shape entry is itself a
	/// list of vectors.
	/// </summary>
	public class ResultSetModalFreq : ResultSet
	{
		public List<int> mModes = new List<int>();
		public List<double> mPeriods = new List<double>(), mFreqs = new List<double>(), mFreqTols = new List<double>();
        public List<int> mIterations = new List<int>();
        public List<Vector3d> mMassParticipation = new List<Vector3d>();
		/// <summary>
		/// Outer index is the mode; the inner list holds that mode's translation vectors.
		/// </summary>
		public List<List<Vector3d>> mModeShapeTrans = new List<List<Vector3d>>();
		public List<List<Vector3d>> mModeShapeRotations = new List<List<Vector3d>>();
		public ResultSetModalFreq() { }
		/// <summary>
		/// mModes is filled here rather than assigned, so it is the only list not shared with the
		/// caller. The other lists are stored by reference.
		/// </summary>
		public ResultSetModalFreq(string caseID, List<int> modes, List<double> periods, List<double> freqs, List<double> freqtols, List<int> iterations, List<Vector3d> massparticipation, List<List<Vector3d>> modeshapetrans, List<List<Vector3d>> modeshaperotations)
		{
			mCase = caseID;
			for(int i =0; i < modes.Count; i++)
			{
				int mde = modes[i];
				// A mode number of 0 is replaced by its 1-based position. For example, input [0,
				// 0, 3] becomes [1, 2, 3].
				mModes.Add(mde == 0 ? i + 1 : mde);
			}
			mPeriods = periods; mFreqs = freqs; mFreqTols = freqtols; mIterations = iterations;
			mMassParticipation = massparticipation; mModeShapeTrans = modeshapetrans; mModeShapeRotations = modeshaperotations;
		}
	}
	/// <summary>
	/// Footfall summary with three per-ID lists of response factors plus overall max and min.
	/// </summary>
	public class ResultSetFootfallSummary : ResultSet
	{
		public double mMax, mMin;
		/// <summary>
		/// These lists have no initialiser, so they stay null unless the full constructor supplies
		/// them.
		/// </summary>
		public List<double> mResultsResonantResponseFactor, mResultsTransientResponseFactor,
			mResultsMaxResponseFactor;
		public ResultSetFootfallSummary() { }
		public ResultSetFootfallSummary(List<int> ids, string caseID, string result, string unit, List<double> resonantresponsefactors, List<double> transientresponsefactors,List<double> maxresponsefactors, double max, double min) : base(ids, caseID, result, unit)
		{ mResultsResonantResponseFactor = resonantresponsefactors; mResultsTransientResponseFactor = transientresponsefactors; mResultsMaxResponseFactor = maxresponsefactors; mMax = max; mMin = min; }
	}
	/// <summary>
	/// One vector per ID, plus vector max and min. mResults stays null with the parameterless
	/// constructor.
	/// </summary>
	public class ResultSetNode : ResultSet
	{
		public List<Vector3d> mResults;
		public Vector3d mMax, mMin;
		public ResultSetNode() { }
		public ResultSetNode(List<int> ids, string caseID, string result, string unit, List<Vector3d> disps, Vector3d max, Vector3d min) : base(ids, caseID, result, unit)
		{ mResults = disps; mMax = max; mMin = min; }
	}
	/// <summary>
	/// Utilisation values at positions, as nested lists with scalar max and min.
	/// </summary>
	public class ResultSetUtilisationSummary : ResultSet
	{
		public double mMax, mMin;
		public List<List<double>> mPos = new List<List<double>>(), mResults = new List<List<double>>();
		public ResultSetUtilisationSummary() { }
		public ResultSetUtilisationSummary(List<int> ids, string caseID, string result, string unit, List<List<double>> pos, List<List<double>> results, double max, double min) : base(ids, caseID, result, unit)
		{ mMax = max; mMin = min; mPos = pos;  mResults = results; }
	}
	/// <summary>
	/// Same shape as the utilisation summary: nested positions and values, with scalar max and min.
	/// </summary>
	public class ResultSet1dElements : ResultSet
	{
		public double mMax, mMin;
		public List<List<double>> mPos = new List<List<double>>(), mResults = new List<List<double>>();
		public ResultSet1dElements() { }
		public ResultSet1dElements(List<int> ids, string caseID, string result, string unit, List<List<double>> pos, List<List<double>> results, double max, double min) : base(ids, caseID, result, unit)
		{ mMax = max; mMin = min; mPos = pos; mResults = results; }
	}
	/// <summary>
	/// Section forces and moments along 1D elements. There are six nested value lists plus a nested
	/// position list.
	/// </summary>
	public class ResultSet1dElementForces : ResultSet
	{
		public List<List<double>>  mPos = new List<List<double>>(),
                    mResultFx = new List<List<double>>(), mResultFy = new List<List<double>>(), mResultFz = new List<List<double>>(),
                    mResultMxx = new List<List<double>>(), mResultMyy = new List<List<double>>(), mResultMzz = new List<List<double>>();
        public ResultSet1dElementForces() {}
		/// <summary>
		/// Leaves every nested list as its empty initialiser so the caller can append to it
		/// afterwards.
		/// </summary>
		public ResultSet1dElementForces(List<int> ids, string caseID, string result, string unit) : base(ids, caseID, result, unit)
        {}
        public ResultSet1dElementForces(List<int> ids, string caseID, string result, string unit, List<List<double>> pos, List<List<double>> resultFx, List<List<double>> resultFy, List<List<double>> resultFz, List<List<double>> resultMx, List<List<double>> resultMy, List<List<double>> resultMz) : base(ids, caseID, result, unit)
		{ mPos = pos; mResultFx = resultFx; mResultFy = resultFy; mResultFz = resultFz; mResultMxx = resultMx; mResultMyy = resultMy; mResultMzz = resultMz; }
	}
	/// <summary>
	/// Shared base for 2D element results, with a scalar range.
	/// </summary>
	public class ResultSet2dElementsBase : ResultSet
	{
		/// <summary>
		/// Extreme start values, so any finite value is greater than mMax and less than mMin. The
		/// six-argument constructor overwrites both.
		/// </summary>
		public double mMax = double.MinValue, mMin = double.MaxValue;
		public ResultSet2dElementsBase() { }
		/// <summary>
		/// Keeps the extreme start values for mMax and mMin.
		/// </summary>
		public ResultSet2dElementsBase(List<int> ids, string caseID, string result, string unit) : base(ids, caseID, result, unit) { }
		public ResultSet2dElementsBase(List<int> ids, string caseID, string result, string unit, double max, double min) : base(ids, caseID, result, unit) { mMax = max; mMin = min; }
    }
	/// <summary>
	/// 2D element values with nested node lists and nested results.
	/// </summary>
	public class ResultSet2dElements : ResultSet2dElementsBase
	{
		public List<List<int>> mNodes = new List<List<int>>();
		public List<List<double>> mResults = new List<List<double>>();
		public ResultSet2dElements() { }
		public ResultSet2dElements(List<int> ids, string caseID, string result, string unit) : base(ids, caseID, result, unit) { }
		/// <summary>
		/// Lists are stored by reference, and max and min are passed through to the base.
		/// </summary>
		public ResultSet2dElements(List<int> ids, string caseID, string result, string unit, List<List<int>> nodes, List<List<double>> results, double max, double min) : base(ids, caseID, result, unit, max, min) { mNodes = nodes; mResults = results; }
	}
	/// <summary>
	/// Principal stresses at points: a location, max and min directions, and max and min stress
	/// values.
	/// </summary>
	public class ResultSet2dElementsPrincipalStress : ResultSet2dElementsBase
	{
		public List<Point3d> mLocations;
		public List<Vector3d> mDirMax, mDirMin;
		public List<double> mStressMax, mStressMin;
		public ResultSet2dElementsPrincipalStress() { }
		/// <summary>
		/// Fixes the result name and an empty unit, and sets max and min to 0, replacing the
		/// extreme start values.
		/// </summary>
		public ResultSet2dElementsPrincipalStress(List<int> ids, string caseID, List<Point3d> locations, List<Vector3d> dirMax, List<Vector3d> dirMin, List<double> maxStresses, List<double> minStresses) : base(ids, caseID, "Principal Stress", "", 0, 0)
		{ mLocations = locations;  mDirMax = dirMax; mDirMin = dirMin; mStressMax = maxStresses; mStressMin = minStresses; }
	}
	/// <summary>
	/// Utilisation figures for a single member and case, stored as individual properties.
	/// </summary>
	public class ResultSetUtilization : ResultSet
	{
		public double OverAll { get; set; }
		public double LocalCombined { get; set; }
		public double BucklingCombined { get; set; }
		public double LocalAxial { get; set; }
		public double LocalShearMajor { get; set; }
		public double LocalShearMinor { get; set; }
		public double LocalTorsion { get; set; }
		public double LocalMomMajor { get; set; }
		public double LocalMomMinor { get; set; }
		public double BucklingAxialMajor { get; set; }
		public double BucklingAxialMinor { get; set; }
		public double BucklingLateralTorsion { get; set; }
		public double BucklingAxialTorsion { get; set; }
		public double BucklingAxialFlexuralTorsion { get; set; }
		public ResultSetUtilization() { }
		/// <summary>
		/// Wraps the single id in a new one-item list and fixes the result name to "Utilization".
		/// </summary>
		public ResultSetUtilization(int id, string caseID) : base(new List<int>() { id }, caseID, "Utilization", "") { }
	}
	/// <summary>
	/// Storey results with nested vectors and string location labels per entry, plus the analysis
	/// step.
	/// </summary>
	public class ResultSetStorey : ResultSet
	{
		public List<List<Vector3d>> mResults;
		public Vector3d mMax, mMin;
		public List<List<string>> mLocations;
		public string mStepID, mStepType;
		public ResultSetStorey() { }
		public ResultSetStorey(List<int> ids, string caseID, string result, string unit, string stepid, string steptype, List<List<string>> locations, List<List<Vector3d>> ForcesR, Vector3d max, Vector3d min)
			: base(ids, caseID, result, unit)
		{ mStepID = stepid; mStepType = steptype; mResults = ForcesR; mLocations = locations; mMax = max; mMin = min; }
		/// <summary>
		/// Adds step type and step ID between case and unit.
		/// </summary>
		public override string ToString() { return mResult + "\t" + mCase + "\t" + mStepType + "\t" + mStepID + "\t" + mUnit; }

	}
	/// <summary>
	/// Diaphragm results with nested storey labels, point locations and force vectors, plus the
	/// analysis step.
	/// </summary>
	public class ResultSetDiaphragm : ResultSet
	{
		public List<List<string>> mStories;
		public List<List<Vector3d>> mResults;
		public List<List<Point3d>> mLocations;
		public string mStepID, mStepType;
		public Vector3d mMax, mMin;
		public ResultSetDiaphragm() { }
		public ResultSetDiaphragm(List<int> ids, string caseID, string result, string unit, List<List<string>> stories, string stepid, string steptype, List<List<Point3d>> locations, List<List<Vector3d>> ForcesR, Vector3d max, Vector3d min)
			: base(ids, caseID, result, unit)
		{ mStories = stories; mStepID = stepid; mStepType = steptype; mResults = ForcesR; mLocations = locations; mMax = max; mMin = min; }
		/// <summary>
		/// Uses the same tab layout as ResultSetStorey.
		/// </summary>
		public override string ToString() { return mResult + "\t" + mCase + "\t" + mStepType + "\t" + mStepID + "\t" + mUnit; }

	}
    /// <summary>
    /// Base for single-item results, keyed by an integer ID and an integer case.
    /// </summary>
    public abstract class Result
    {
        public int mID, mCase;
        protected Result(int id, int loadCase) { mID = id; mCase = loadCase; }
    }
	/// <summary>
	/// Displacement of one node under one case.
	/// </summary>
	public class ResultNodeDisplacement : Result
	{
		internal Vector3d Displacement;
		public ResultNodeDisplacement(int node, int loadCase, double x, double y, double z) : base(node, loadCase) { Displacement = new Vector3d(x, y, z); }
		/// <summary>
		/// Writes "[id]", the case and X, Y, Z, separated by tabs, with each component formatted by
		/// ggBasic.mNumberFormatting.
		/// </summary>
		public override string ToString() { return "[" + mID.ToString() + "]\t" + mCase.ToString() + "\t" + Displacement.X.ToString(ggBasic.mNumberFormatting) + "\t" + Displacement.Y.ToString(ggBasic.mNumberFormatting) + "\t" + Displacement.Z.ToString(ggBasic.mNumberFormatting); }
	}
}
