using Rhino.Geometry;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Named building storey at an elevation.
    /// </summary>
    public class BuildingStory : StructObj
    {
        internal double mElevation;
        internal Plane getPlane() { return new Plane(new Point3d(0, 0, mElevation), Vector3d.ZAxis); }
        public override string ToString() { return mName + " (" + mElevation.ToString(ggBasic.niDOT) + ")"; }
    }
}
