using System;
using Rhino.Geometry;

namespace ZenviNia.Geometry
{
    /// <summary>
    /// Small vector and point helpers.
    /// </summary>
    internal static class BasicOpenNurbs
    {
        /// <summary>Angle between the vectors in radians, 0 to pi.</summary>
        internal static double calcAngleBetweenVectors(Vector3d a, Vector3d b)
        {
            double l = a.Length * b.Length;
            return l <= 0 ? 0 : Math.Acos(Math.Max(-1, Math.Min(1, (a * b) / l)));
        }
        /// <summary>Direction halfway between the two directions (sum of the unit vectors).</summary>
        internal static Vector3d bisector(Vector3d a, Vector3d b)
        {
            a.Unitize(); b.Unitize();
            return a + b;
        }
        internal static Point3d calcMidPoint(Point3d a, Point3d b) { return new Point3d((a.X + b.X) / 2, (a.Y + b.Y) / 2, (a.Z + b.Z) / 2); }
    }
}
