// Stand-in for the Rhino 8 host SDK (RhinoCommon): RhinoMath, UnitSystem and Intersection.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Rhino.Geometry;

namespace Rhino
{
    /// <summary>
    /// Imitates RhinoCommon's RhinoMath constants, unit scaling and line-line intersection. It adds
    /// internal helpers for symmetric eigenvectors, signed planar polygon area, bridging holes into
    /// an outer loop, ear clipping and point-in-polygon tests.
    /// </summary>
    public enum UnitSystem
    {
        None = 0, Angstroms = 12, Nanometers = 13, Microns = 1, Millimeters = 2, Centimeters = 3, Decimeters = 14, Meters = 4,
        Dekameters = 15, Hectometers = 16, Kilometers = 5, Megameters = 17, Gigameters = 18, Microinches = 6, Mils = 7,
        Inches = 8, Feet = 9, Yards = 19, Miles = 10, NauticalMiles = 22, AstronomicalUnits = 23, LightYears = 24, Parsecs = 25,
        CustomUnits = 11, Unset = 255
    }

    public static class RhinoMath
    {
        public const double UnsetValue = -1.23432101234321e+308;
        public const double ZeroTolerance = 2.3283064365386963e-10;
        public const double SqrtEpsilon = 1.490116119385e-8;
        public const double DefaultAngleTolerance = Math.PI / 180.0;
        public static bool IsValidDouble(double x) => x != UnsetValue && !double.IsNaN(x) && !double.IsInfinity(x);
        public static double Clamp(double v, double lo, double hi) => v < lo ? lo : v > hi ? hi : v;
        static double Meters(UnitSystem u)
        {
            switch (u)
            {
                case UnitSystem.Angstroms: return 1e-10; case UnitSystem.Nanometers: return 1e-9; case UnitSystem.Microns: return 1e-6;
                case UnitSystem.Millimeters: return 1e-3; case UnitSystem.Centimeters: return 1e-2; case UnitSystem.Decimeters: return 0.1;
                case UnitSystem.Dekameters: return 10; case UnitSystem.Hectometers: return 100; case UnitSystem.Kilometers: return 1000;
                case UnitSystem.Megameters: return 1e6; case UnitSystem.Gigameters: return 1e9; case UnitSystem.Microinches: return 0.0254e-6;
                case UnitSystem.Mils: return 0.0254e-3; case UnitSystem.Inches: return 0.0254; case UnitSystem.Feet: return 0.3048;
                case UnitSystem.Yards: return 0.9144; case UnitSystem.Miles: return 1609.344; case UnitSystem.NauticalMiles: return 1852;
                case UnitSystem.AstronomicalUnits: return 1.495978707e11; case UnitSystem.LightYears: return 9.4607304725808e15; case UnitSystem.Parsecs: return 3.08567758e16;
                default: return 1;
            }
        }
        public static double UnitScale(UnitSystem from, UnitSystem to) => Meters(from) / Meters(to);
        internal static string Fmt(params double[] v) => string.Join(",", v.Select(x => x.ToString("R", CultureInfo.InvariantCulture)));
        internal static void SymEigen(double[,] a, out double[] vals, out double[,] vecs)
        {
            var m = (double[,])a.Clone(); vecs = new double[3, 3]; for (int i = 0; i < 3; i++) vecs[i, i] = 1;
            for (int sweep = 0; sweep < 50; sweep++)
            {
                double off = Math.Abs(m[0, 1]) + Math.Abs(m[0, 2]) + Math.Abs(m[1, 2]); if (off < 1e-300) break;
                for (int p = 0; p < 2; p++) for (int q = p + 1; q < 3; q++)
                {
                    if (Math.Abs(m[p, q]) < 1e-300) continue;
                    double th = (m[q, q] - m[p, p]) / (2 * m[p, q]);
                    double t = Math.Sign(th == 0 ? 1 : th) / (Math.Abs(th) + Math.Sqrt(th * th + 1)), c = 1 / Math.Sqrt(t * t + 1), s = t * c;
                    for (int k = 0; k < 3; k++) { double mkp = m[k, p], mkq = m[k, q]; m[k, p] = c * mkp - s * mkq; m[k, q] = s * mkp + c * mkq; }
                    for (int k = 0; k < 3; k++) { double mpk = m[p, k], mqk = m[q, k]; m[p, k] = c * mpk - s * mqk; m[q, k] = s * mpk + c * mqk; }
                    for (int k = 0; k < 3; k++) { double vkp = vecs[k, p], vkq = vecs[k, q]; vecs[k, p] = c * vkp - s * vkq; vecs[k, q] = s * vkp + c * vkq; }
                }
            }
            vals = new[] { m[0, 0], m[1, 1], m[2, 2] };
        }
        internal static double Area2(IList<Point3d> l, Plane pl)
        {
            double a = 0;
            for (int i = 0; i < l.Count; i++) { pl.ClosestParameter(l[i], out double x0, out double y0); pl.ClosestParameter(l[(i + 1) % l.Count], out double x1, out double y1); a += x0 * y1 - x1 * y0; }
            return a;
        }
        internal static List<Point3d> Bridge(List<List<Point3d>> loops, Plane pl)
        {
            List<Point3d> Open(List<Point3d> l, bool ccw) { var r = l.Take(l.Count - (l[0].DistanceTo(l[l.Count - 1]) <= ZeroTolerance ? 1 : 0)).ToList(); if ((Area2(r, pl) > 0) != ccw) r.Reverse(); return r; }
            var poly = Open(loops[0], true);
            foreach (var hole in loops.Skip(1).Select(h => Open(h, false)))
            {
                int bi = 0, bj = 0; double best = double.MaxValue;
                for (int i = 0; i < poly.Count; i++) for (int j = 0; j < hole.Count; j++) { double d = poly[i].DistanceTo(hole[j]); if (d < best) { best = d; bi = i; bj = j; } }
                var ins = new List<Point3d>();
                for (int k = 0; k <= hole.Count; k++) ins.Add(hole[(bj + k) % hole.Count]);
                ins.Add(poly[bi]);
                poly.InsertRange(bi + 1, ins);
            }
            return poly;
        }
        internal static List<int> EarClip(List<Point3d> poly, Plane pl)
        {
            var xy = poly.Select(p => { pl.ClosestParameter(p, out double x, out double y); return new[] { x, y }; }).ToList();
            double Cross(int a, int b, int c) => (xy[b][0] - xy[a][0]) * (xy[c][1] - xy[a][1]) - (xy[b][1] - xy[a][1]) * (xy[c][0] - xy[a][0]);
            var idx = Enumerable.Range(0, poly.Count).ToList(); var tri = new List<int>();
            if (Area2(poly, pl) < 0) idx.Reverse();
            int guard = 0;
            while (idx.Count > 3 && guard++ < 100000)
            {
                bool cut = false;
                for (int i = 0; i < idx.Count && !cut; i++)
                {
                    int a = idx[(i + idx.Count - 1) % idx.Count], b = idx[i], c = idx[(i + 1) % idx.Count];
                    if (Cross(a, b, c) <= 0) continue;
                    bool inside = false;
                    foreach (int q in idx)
                    {
                        if (q == a || q == b || q == c || xy[q][0] == xy[a][0] && xy[q][1] == xy[a][1] || xy[q][0] == xy[b][0] && xy[q][1] == xy[b][1] || xy[q][0] == xy[c][0] && xy[q][1] == xy[c][1]) continue;
                        if (Cross(a, b, q) >= 0 && Cross(b, c, q) >= 0 && Cross(c, a, q) >= 0) { inside = true; break; }
                    }
                    if (inside) continue;
                    tri.AddRange(new[] { a, b, c }); idx.RemoveAt(i); cut = true;
                }
                if (!cut) return null;
            }
            if (idx.Count == 3) tri.AddRange(idx);
            return tri;
        }
        internal static bool InPolygon(IList<Point3d> poly, Point3d p, Plane plane)
        {
            plane.ClosestParameter(p, out double x, out double y); bool inside = false;
            for (int i = 0, j = poly.Count - 1; i < poly.Count; j = i++)
            {
                plane.ClosestParameter(poly[i], out double xi, out double yi); plane.ClosestParameter(poly[j], out double xj, out double yj);
                if ((yi > y) != (yj > y) && x < (xj - xi) * (y - yi) / (yj - yi) + xi) inside = !inside;
            }
            return inside;
        }
    }
}

namespace Rhino.Geometry.Intersect
{
    public static class Intersection
    {
        public static bool LineLine(Line lineA, Line lineB, out double a, out double b)
        {
            a = b = 0;
            Vector3d u = lineA.Direction, v = lineB.Direction, w = lineA.From - lineB.From;
            double uu = u * u, uv = u * v, vv = v * v, uw = u * w, vw = v * w, den = uu * vv - uv * uv;
            if (uu <= 0 || vv <= 0 || den <= RhinoMath.ZeroTolerance * uu * vv) return false;
            a = (uv * vw - vv * uw) / den; b = (uu * vw - uv * uw) / den;
            return true;
        }
        public static bool LineLine(Line lineA, Line lineB, out double a, out double b, double tolerance, bool finiteSegments)
        {
            if (!LineLine(lineA, lineB, out a, out b)) return false;
            // With finiteSegments each parameter is clamped to [0,1] on its own, while RhinoCommon
            // finds the closest points of the two segments, and these can differ when clamping
            // moves one end.
            if (finiteSegments) { a = Math.Max(0, Math.Min(1, a)); b = Math.Max(0, Math.Min(1, b)); }
            return tolerance <= 0 || lineA.PointAt(a).DistanceTo(lineB.PointAt(b)) <= tolerance;
        }
    }
}
