using Rhino.Geometry;

namespace ZenviNia.Geometry
{
    /// <summary>
    /// Space of the points merged within a tolerance (the tolerance and the box they lie in).
    /// </summary>
    public class NodeOctree
    {
        internal double mTolerance;
        internal BoundingBox mBox;
        public NodeOctree(double tol, BoundingBox box) { mTolerance = tol; mBox = box; }
    }
}
