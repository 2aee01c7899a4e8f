using System;
using Rhino.Geometry;

namespace ZenviNia
{
    /// <summary>
    /// Tests whether a curve is a line or an arc within a tolerance.
    /// </summary>
    internal static class GGE
    {
        internal static bool ConvertToLinesArcs(Curve c, double tol) { return c.IsLinear(tol); }
        /// <summary>The arc through start, middle and end, when every point of the curve lies on it within tol.</summary>
        internal static bool ConvertToArcs(Curve c, double tol, out Arc arc)
        {
            arc = new Arc();
            if (c == null || c.IsLinear(tol)) return false;
            double t0 = c.Domain.Min, t1 = c.Domain.Max;
            arc = new Arc(c.PointAtStart, c.PointAt((t0 + t1) / 2), c.PointAtEnd);
            for (int i = 0; i <= 16; i++)
            {
                Point3d p = c.PointAt(t0 + (t1 - t0) * i / 16);
                Vector3d v = p - arc.Plane.Origin;
                if (Math.Abs(v * arc.Plane.ZAxis) > tol || Math.Abs(v.Length - arc.Radius) > tol) return false;
            }
            return true;
        }
    }
}
