using System;
using Rhino.Geometry;

namespace ZenviNia.Structure.Models
{
    /// <summary>
    /// Intensity mapped by a surface: a position is taken in the structure plane's coordinates, placed at
    /// the same coordinates in the loading plane, and the intensity is the height of the surface above the
    /// loading plane there; 0 where the surface does not reach.
    /// </summary>
    public class TribLoadByBrep : TribLoadDefinition
    {
        Brep mBrep;
        Plane mStructurePlane, mLoadPlane;
        public TribLoadByBrep(Brep brep, Plane structurePlane, Plane loadPlane)
        {
            mBrep = brep;
            mStructurePlane = structurePlane;
            mLoadPlane = loadPlane;
        }
        public override double GetLoadforPosition(Point3d pt, double tol)
        {
            Point3d s;
            if (mBrep == null || !mStructurePlane.RemapToPlaneSpace(pt, out s))
                return 0;
            double h = 0;
            Point3d c = Point3d.Unset;
            for (int i = 0; i < 100; i++)
            {
                Point3d m;
                if (!mLoadPlane.RemapToPlaneSpace(mBrep.ClosestPoint(mLoadPlane.PointAt(s.X, s.Y, h)), out m))
                    return 0;
                c = m;
                if (Math.Abs(m.Z - h) <= tol * 1e-3)
                    break;
                h = m.Z;
            }
            return Math.Abs(c.X - s.X) <= tol && Math.Abs(c.Y - s.Y) <= tol ? c.Z : 0;
        }
    }
}
