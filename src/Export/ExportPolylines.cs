using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;

namespace Export
{
    /// <summary>
    /// Turns the curves round a hole into one closed outline or a planar surface.
    /// </summary>
    internal static class ExportPolylines
    {
        /// <summary>The joined closed outline of the curves; null when they don't close.</summary>
        internal static Curve ProcessHoleCurve(List<Curve> curves, double tol, double minAngle, double minEdge, double maxAngle, double maxEdge)
        {
            Curve[] joined = Curve.JoinCurves(curves, tol);
            return joined == null ? null : joined.FirstOrDefault(c => c.IsClosed);
        }
        internal static Brep ProcessHoleBrep(List<Curve> curves, double tol, double minAngle, double maxEdge, double maxAngle, double minEdge, double max)
        {
            Curve c = ProcessHoleCurve(curves, tol, minAngle, minEdge, maxAngle, maxEdge);
            Brep[] b = c == null ? null : Brep.CreatePlanarBreps(c, tol);
            return b == null || b.Length == 0 ? null : b[0];
        }
    }
}
