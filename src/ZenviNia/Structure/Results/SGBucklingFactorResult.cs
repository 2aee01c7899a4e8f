/*
 * Turns off missing-XML-comment warnings for the record below, which stores one buckling row per
 * case and mode: load factor, tolerance, iteration count, and the nodes and axes of peak
 * translation and rotation.
 */
#pragma warning disable 1591
namespace ZenviNia.Structure.Results
{
	public class SGBucklingFactorResult
	{
		public int mCase;
		public int mMode;
		public double mLoadFactor;
		public double mTolerance;
		public double mMaxTrans;
		public AXIS mTransAxis;
		public double mMaxRotation;
		public int mInterations;
		public int mNodeMaxTrans;
		public int mNodeMaxRot;
		public AXIS mRotatationAxis;
		public SGBucklingFactorResult(int loadcase, int modeshape, double loadfactor, double tolerance, int interations, int maxtransnode, AXIS transaxis, int maxrotationnode, AXIS rotaxis)
		{
			mCase = loadcase;
			mMode = modeshape;
			mLoadFactor = loadfactor;
			mTolerance = tolerance;
			mInterations = interations;
			mNodeMaxTrans = maxtransnode;
			mNodeMaxRot = maxrotationnode;
			mTransAxis = transaxis;
			mRotatationAxis = rotaxis;
		}
	}
}
