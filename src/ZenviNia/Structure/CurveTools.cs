using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;
using Rhino.Geometry.Intersect;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Curve splitting.
    /// </summary>
    internal static class CurveTools
    {
        /// <summary>
        /// Pieces of the curve split where the splitters cross it within tol (curved ones are followed
        /// as 64-segment polylines); the whole curve when none does. Pieces not longer than tol are dropped unless keepShort.
        /// </summary>
        internal static List<Curve> SplitAtCurves(Curve c, List<Curve> splitters, double tol, double overlapTol, bool keepShort)
        {
            List<double> t = new List<double>();
            double[] tc = Params(c, tol);
            foreach (Curve s in splitters.Where(x => x != null))
            {
                double[] ts = Params(s, tol);
                for (int i = 0; i + 1 < tc.Length; i++)
                    for (int j = 0; j + 1 < ts.Length; j++)
                    {
                        double a, b;
                        if (Intersection.LineLine(new Line(c.PointAt(tc[i]), c.PointAt(tc[i + 1])), new Line(s.PointAt(ts[j]), s.PointAt(ts[j + 1])), out a, out b, tol, true))
                        {
                            double p = tc[i] + a * (tc[i + 1] - tc[i]);
                            if (p > c.Domain.Min + tol && p < c.Domain.Max - tol) t.Add(p);
                        }
                    }
            }
            Curve[] pieces = t.Count == 0 ? null : c.Split(t.Distinct().OrderBy(x => x));
            List<Curve> ret = pieces == null ? new List<Curve>() { c } : pieces.ToList();
            if (!keepShort) ret.RemoveAll(x => x.GetLength() <= tol);
            return ret;
        }
        static double[] Params(Curve c, double tol)
        {
            int n = c.IsLinear(tol) ? 1 : 64;
            return Enumerable.Range(0, n + 1).Select(i => c.Domain.Min + (c.Domain.Max - c.Domain.Min) * i / n).ToArray();
        }
    }
}
