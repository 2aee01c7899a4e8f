// Stand-in for the Rhino 8 host SDK (RhinoCommon): geometry objects and curves. Every curve holds its
// shape as a polyline (points with their curve parameters); arcs are sampled finely.
using System;
using System.Collections.Generic;
using System.Linq;
using Rhino.Collections;

namespace Rhino.Runtime
{
    [Serializable]
    public abstract class CommonObject : IDisposable
    {
        /// <summary>
        /// IsValid is always true for objects that do not override it, and Dispose does nothing
        /// because nothing native is held. RhinoCommon checks the underlying geometry for IsValid
        /// and frees native memory on Dispose.
        /// </summary>
        public virtual bool IsValid => true;
        public void Dispose() { }
    }
}

namespace Rhino.Geometry
{
    public enum CurveOffsetCornerStyle { None = 0, Sharp = 1, Round = 2, Smooth = 3, Chamfer = 4 }

    [Serializable]
    public abstract class GeometryBase : Runtime.CommonObject
    {
        public abstract DocObjects.ObjectType ObjectType { get; }
        public abstract bool Transform(Transform xform);
        public abstract BoundingBox GetBoundingBox(bool accurate);
        public abstract GeometryBase Duplicate();
    }

    [Serializable]
    public class Point : GeometryBase
    {
        public Point(Point3d location) { Location = location; }
        public Point3d Location { get; set; }
        public override DocObjects.ObjectType ObjectType => DocObjects.ObjectType.Point;
        public override bool Transform(Transform x) { Location = x * Location; return true; }
        public override BoundingBox GetBoundingBox(bool accurate) => new BoundingBox(Location, Location);
        public override GeometryBase Duplicate() => new Point(Location);
    }

    [Serializable]
    public class Polyline : Point3dList
    {
        public Polyline(int capacity) : base(capacity) { }
        public Polyline(IEnumerable<Point3d> pts) : base(pts) { }
    }

    [Serializable]
    public struct Arc
    {
        public Plane Plane; public double Radius; public Interval AngleDomain;
        public Arc(Point3d start, Point3d interior, Point3d end)
        {
            Plane = Plane.Unset; Radius = 0; AngleDomain = new Interval(0, 0);
            var a = interior - start; var b = end - start; var n = Vector3d.CrossProduct(a, b);
            if (n.SquareLength <= 0) return;
            var c = start + (Vector3d.CrossProduct(n, a) * b.SquareLength + Vector3d.CrossProduct(b, n) * a.SquareLength) / (2 * n.SquareLength);
            Radius = c.DistanceTo(start);
            Plane = new Plane(c, start - c, Vector3d.CrossProduct(n, start - c));
            var pl = Plane;
            double ang(Point3d p) { pl.ClosestParameter(p, out double u, out double v); double r = Math.Atan2(v, u); return r < 0 ? r + 2 * Math.PI : r; }
            AngleDomain = new Interval(0, ang(end));
        }
        public double Angle => AngleDomain.Length;
        public Point3d PointAt(double t) => Plane.PointAt(Radius * Math.Cos(t), Radius * Math.Sin(t));
        public bool Transform(Transform x) { double s = (x * Plane.XAxis).Length; Plane.Transform(x); Radius *= s; return true; }
    }

    [Serializable]
    public abstract class Curve : GeometryBase
    {
        internal List<Point3d> mP = new List<Point3d>();
        internal List<double> mT = new List<double>();
        protected Curve() { }
        internal void SetPts(IList<Point3d> pts, IList<double> ts)
        {
            mP = pts.ToList();
            mT = ts?.ToList() ?? Enumerable.Range(0, mP.Count).Select(i => (double)i).ToList();
        }
        internal T CopyTo<T>(T c) where T : Curve { c.mP = new List<Point3d>(mP); c.mT = new List<double>(mT); return c; }
        public override DocObjects.ObjectType ObjectType => DocObjects.ObjectType.Curve;
        public override bool IsValid => mP.Count >= 2 && GetLength() > 0;
        public Interval Domain
        {
            get => mT.Count == 0 ? new Interval(0, 1) : new Interval(mT[0], mT[mT.Count - 1]);
            set => Remap(Domain, value);
        }
        internal virtual void Remap(Interval d, Interval value)
        {
            for (int i = 0; i < mT.Count; i++) mT[i] = value.ParameterAt(d.NormalizedParameterAt(mT[i]));
        }
        public Point3d PointAtStart => mP.Count > 0 ? mP[0] : Point3d.Unset;
        public Point3d PointAtEnd => mP.Count > 0 ? mP[mP.Count - 1] : Point3d.Unset;
        public bool IsClosed => mP.Count > 2 && PointAtStart.DistanceTo(PointAtEnd) <= RhinoMath.ZeroTolerance;
        int Seg(double t)
        {
            int i = 0; while (i < mP.Count - 2 && t > mT[i + 1]) i++;
            return i;
        }
        public Point3d PointAt(double t)
        {
            if (mP.Count < 2) return PointAtStart;
            int i = Seg(t); double d = mT[i + 1] - mT[i];
            return new Line(mP[i], mP[i + 1]).PointAt(d == 0 ? 0 : (t - mT[i]) / d);
        }
        public Vector3d TangentAt(double t)
        {
            if (mP.Count < 2) return Vector3d.Zero;
            int i = Seg(t); var v = mP[i + 1] - mP[i]; v.Unitize(); return v;
        }
        public Vector3d TangentAtEnd { get { if (mP.Count < 2) return Vector3d.Zero; var v = mP[mP.Count - 1] - mP[mP.Count - 2]; v.Unitize(); return v; } }
        public double GetLength() { double l = 0; for (int i = 1; i < mP.Count; i++) l += mP[i - 1].DistanceTo(mP[i]); return l; }
        public bool IsLinear() => IsLinear(RhinoMath.ZeroTolerance);
        public bool IsLinear(double tol)
        {
            if (mP.Count < 2 || PointAtStart == PointAtEnd) return false;
            var l = new Line(PointAtStart, PointAtEnd); return mP.All(p => l.DistanceTo(p, false) <= tol);
        }
        public bool IsPlanar() => IsPlanar(RhinoMath.ZeroTolerance);
        public bool IsPlanar(double tol) => IsLinear(tol) || TryGetPlane(out _, tol);
        public bool TryGetPlane(out Plane plane) => TryGetPlane(out plane, RhinoMath.ZeroTolerance);
        public bool TryGetPlane(out Plane plane, double tol)
        {
            if (Plane.FitPlaneToPoints(mP, out plane, out double dev) == PlaneFitResult.Failure || dev > tol) { plane = Plane.Unset; return false; }
            return true;
        }
        /// <summary>
        /// Any curve with two or more points reports success here, and an ArcCurve gives its sample
        /// points. RhinoCommon returns false for a curve that is not made of straight segments,
        /// such as an arc.
        /// </summary>
        public bool TryGetPolyline(out Polyline polyline) { polyline = new Polyline(mP); return mP.Count >= 2; }
        public bool ClosestPoint(Point3d p, out double t)
        {
            t = Domain.T0; if (mP.Count < 2) return mP.Count == 1;
            double best = double.MaxValue;
            for (int i = 0; i + 1 < mP.Count; i++)
            {
                var s = new Line(mP[i], mP[i + 1]); double u = Math.Max(0, Math.Min(1, s.ClosestParameter(p))); double d = s.PointAt(u).DistanceTo(p);
                if (d < best) { best = d; t = mT[i] + u * (mT[i + 1] - mT[i]); }
            }
            return true;
        }
        public bool ClosestPoint(Point3d p, out double t, double maximumDistance)
        {
            bool r = ClosestPoint(p, out t);
            return r && (maximumDistance <= 0 || PointAt(t).DistanceTo(p) <= maximumDistance);
        }
        public Curve Trim(double t0, double t1)
        {
            // Only t0 < t1 inside the domain is accepted. RhinoCommon also trims a closed curve
            // across its seam when t0 > t1, and that case returns null here.
            if (t1 <= t0 || t0 < Domain.T0 - RhinoMath.ZeroTolerance || t1 > Domain.T1 + RhinoMath.ZeroTolerance) return null;
            var p = new List<Point3d> { PointAt(t0) }; var t = new List<double> { t0 };
            for (int i = 0; i < mP.Count; i++) if (mT[i] > t0 && mT[i] < t1) { p.Add(mP[i]); t.Add(mT[i]); }
            p.Add(PointAt(t1)); t.Add(t1);
            var c = (Curve)MemberwiseClone(); c.SetPts(p, t); c.AfterEdit(); return c;
        }
        public Curve[] Split(IEnumerable<double> t)
        {
            var ts = t.Where(x => x > Domain.T0 + RhinoMath.ZeroTolerance && x < Domain.T1 - RhinoMath.ZeroTolerance).Distinct().OrderBy(x => x).ToList();
            if (ts.Count == 0) return new Curve[0];
            ts.Insert(0, Domain.T0); ts.Add(Domain.T1);
            var r = new List<Curve>(); for (int i = 1; i < ts.Count; i++) { var c = Trim(ts[i - 1], ts[i]); if (c != null) r.Add(c); }
            return r.ToArray();
        }
        public virtual bool Reverse()
        {
            // The domain is kept by mapping each parameter t to T0 + T1 - t. On [0, 10], parameter
            // 2 becomes 8 and the domain stays [0, 10], whereas RhinoCommon changes the domain
            // from [a, b] to [-b, -a].
            var d = Domain; mP.Reverse(); mT = mT.Select(x => d.T0 + d.T1 - x).Reverse().ToList(); AfterEdit(); return true;
        }
        internal virtual void AfterEdit() { }
        public override bool Transform(Transform x) { for (int i = 0; i < mP.Count; i++) mP[i] = x * mP[i]; AfterEdit(); return true; }
        public override BoundingBox GetBoundingBox(bool accurate) => new BoundingBox(mP);
        public override GeometryBase Duplicate() => DuplicateCurve();
        public virtual Curve DuplicateCurve() { var c = (Curve)MemberwiseClone(); c.mP = new List<Point3d>(mP); c.mT = new List<double>(mT); return c; }
        /// <summary>
        /// The tolerance and corner style are ignored, so corners are always sharp, found by
        /// intersecting neighbouring offset lines. A curve that is neither a PolyCurve nor a
        /// LineCurve, such as an ArcCurve, comes back as a PolylineCurve through its samples, where
        /// RhinoCommon returns an arc.
        /// </summary>
        public Curve[] Offset(Plane plane, double distance, double tolerance, CurveOffsetCornerStyle cornerStyle)
        {
            if (mP.Count < 2) return null;
            var n = plane.ZAxis; var lines = new List<Line>();
            for (int i = 1; i < mP.Count; i++)
            {
                var d = Vector3d.CrossProduct(mP[i] - mP[i - 1], n); if (!d.Unitize()) continue;
                lines.Add(new Line(mP[i - 1] + d * distance, mP[i] + d * distance));
            }
            if (lines.Count == 0) return null;
            var pts = new List<Point3d> { lines[0].From };
            for (int i = 1; i < lines.Count; i++)
                pts.Add(Intersect.Intersection.LineLine(lines[i - 1], lines[i], out double a, out _) ? lines[i - 1].PointAt(a) : lines[i].From);
            pts.Add(lines[lines.Count - 1].To);
            if (IsClosed && lines.Count > 2 && Intersect.Intersection.LineLine(lines[lines.Count - 1], lines[0], out double c0, out _)) pts[0] = pts[pts.Count - 1] = lines[0].PointAt(c0);
            Curve r;
            if (this is PolyCurve) { var pc = new PolyCurve(); for (int i = 1; i < pts.Count; i++) pc.Append(new Line(pts[i - 1], pts[i])); r = pc; }
            else if (this is LineCurve) r = new LineCurve(pts[0], pts[pts.Count - 1]);
            else r = new PolylineCurve(pts);
            return new[] { r };
        }
        public static Curve[] JoinCurves(IEnumerable<Curve> inputCurves) => JoinCurves(inputCurves, RhinoMath.SqrtEpsilon, false);
        public static Curve[] JoinCurves(IEnumerable<Curve> inputCurves, double joinTolerance) => JoinCurves(inputCurves, joinTolerance, false);
        public static Curve[] JoinCurves(IEnumerable<Curve> inputCurves, double joinTolerance, bool preserveDirection)
        {
            var left = inputCurves.Where(c => c != null).Select(c => c.DuplicateCurve()).ToList();
            var r = new List<Curve>();
            while (left.Count > 0)
            {
                var pc = new PolyCurve(); pc.Append(left[0]); left.RemoveAt(0);
                bool grew = true;
                while (grew && !pc.IsClosed)
                {
                    grew = false;
                    for (int i = 0; i < left.Count; i++)
                    {
                        var c = left[i];
                        if (c.PointAtStart.DistanceTo(pc.PointAtEnd) <= joinTolerance) pc.Append(c);
                        else if (!preserveDirection && c.PointAtEnd.DistanceTo(pc.PointAtEnd) <= joinTolerance) { c.Reverse(); pc.Append(c); }
                        else if (c.PointAtEnd.DistanceTo(pc.PointAtStart) <= joinTolerance) pc.Prepend(c);
                        else if (!preserveDirection && c.PointAtStart.DistanceTo(pc.PointAtStart) <= joinTolerance) { c.Reverse(); pc.Prepend(c); }
                        else continue;
                        left.RemoveAt(i); grew = true; break;
                    }
                }
                r.Add(pc.SegmentCount == 1 ? pc.SegmentCurve(0) : pc);
            }
            return r.ToArray();
        }
    }

    public class AreaMassProperties
    {
        public double Area { get; private set; }
        public Point3d Centroid { get; private set; }
        static AreaMassProperties Polygon(IList<Point3d> p)
        {
            var t = new List<Vector3d>(); var n = Vector3d.Zero;
            for (int i = 1; i + 1 < p.Count; i++) { t.Add(Vector3d.CrossProduct(p[i] - p[0], p[i + 1] - p[0]) * 0.5); n += t[t.Count - 1]; }
            double a = n.Length; if (a <= 0) return null;
            var c = Vector3d.Zero;
            for (int i = 1; i + 1 < p.Count; i++) c += (t[i - 1] * n / a) * ((Vector3d)p[0] + (Vector3d)p[i] + (Vector3d)p[i + 1]) / 3;
            return new AreaMassProperties { Area = a, Centroid = (Point3d)(c / a) };
        }
        public static AreaMassProperties Compute(Curve closedPlanarCurve)
        {
            if (closedPlanarCurve == null || !closedPlanarCurve.IsClosed || !closedPlanarCurve.IsPlanar(RhinoMath.SqrtEpsilon * Math.Max(1, closedPlanarCurve.GetLength()))) return null;
            return Polygon(closedPlanarCurve.mP);
        }
        /// <summary>
        /// The area and centroid come from summing the triangles and quads of a render mesh, so
        /// they are approximate, whereas RhinoCommon integrates the Brep's surfaces.
        /// </summary>
        public static AreaMassProperties Compute(Brep brep)
        {
            var m = Mesh.CreateFromBrep(brep, MeshingParameters.QualityRenderMesh); if (m == null || m.Length == 0) return null;
            double a = 0; var c = Vector3d.Zero;
            foreach (var mesh in m) for (int i = 0; i < mesh.Faces.Count; i++)
            {
                var f = mesh.Faces[i]; var q = new List<Point3d> { mesh.Vertices[f.A], mesh.Vertices[f.B], mesh.Vertices[f.C] }; if (f.IsQuad) q.Add(mesh.Vertices[f.D]);
                var t = Polygon(q); if (t == null) continue; a += t.Area; c += (Vector3d)t.Centroid * t.Area;
            }
            return a <= 0 ? null : new AreaMassProperties { Area = a, Centroid = (Point3d)(c / a) };
        }
    }

    [Serializable]
    public class LineCurve : Curve
    {
        public LineCurve(Point3d from, Point3d to) { Line = new Line(from, to); }
        public LineCurve(Line line) { Line = line; }
        public LineCurve(Line line, double t0, double t1) { Line = line; Domain = new Interval(t0, t1); }
        public LineCurve(LineCurve other) { other.CopyTo(this); }
        public Line Line
        {
            get => new Line(PointAtStart, PointAtEnd);
            set { SetPts(new[] { value.From, value.To }, new[] { 0, value.Length }); }
        }
        public override Curve DuplicateCurve() => new LineCurve(this);
    }

    [Serializable]
    public class PolylineCurve : Curve
    {
        public PolylineCurve(IEnumerable<Point3d> points) { SetPts(points.ToList(), null); }
        public PolylineCurve(PolylineCurve other) { other.CopyTo(this); }
        public override Curve DuplicateCurve() => new PolylineCurve(this);
    }

    [Serializable]
    public class ArcCurve : Curve
    {
        Arc mArc;
        public ArcCurve(Arc arc) { Arc = arc; }
        public ArcCurve(ArcCurve other) { other.CopyTo(this); mArc = other.mArc; }
        public Arc Arc
        {
            get => mArc;
            set
            {
                // The arc is stored as points at most 2 degrees (π/90) apart, with at least 8
                // segments. A quarter arc of π/2 gives 45 segments and a 10-degree arc gives 8.
                // PointAt, TangentAt, GetLength and ClosestPoint then work on these chords, so
                // their results fall slightly inside the true circle, unlike RhinoCommon's exact
                // ArcCurve.
                mArc = value; int n = Math.Max(8, (int)Math.Ceiling(Math.Abs(value.Angle) / (Math.PI / 90)));
                var t = Enumerable.Range(0, n + 1).Select(i => value.AngleDomain.ParameterAt((double)i / n)).ToList();
                SetPts(t.Select(value.PointAt).ToList(), t);
            }
        }
        public double Radius => mArc.Radius;
        public override bool Transform(Transform x) { var d = Domain; mArc.Transform(x); Arc = mArc; Domain = d; return true; }
        public override Curve DuplicateCurve() => new ArcCurve(this);
    }

    [Serializable]
    public class PolyCurve : Curve
    {
        List<Curve> mSegs = new List<Curve>();
        public PolyCurve() { }
        public PolyCurve(PolyCurve other) { mSegs = other.mSegs.Select(s => s.DuplicateCurve()).ToList(); Rebuild(); }
        public int SegmentCount => mSegs.Count;
        public Curve SegmentCurve(int index) => index >= 0 && index < mSegs.Count ? mSegs[index] : null;
        public bool Append(Line line) => Append(new LineCurve(line));
        public bool Append(Arc arc) => Append(new ArcCurve(arc));
        public bool AppendSegment(Curve curve) => Append(curve);
        /// <summary>
        /// A PolyCurve argument is flattened into copies of its segments, and no check is made for
        /// gaps or for a closed polycurve. RhinoCommon adds a polycurve as one nested segment and
        /// fails to append to a closed polycurve.
        /// </summary>
        public bool Append(Curve curve)
        {
            if (curve == null) return false;
            var add = curve is PolyCurve p ? p.mSegs.Select(s => s.DuplicateCurve()) : new[] { curve.DuplicateCurve() };
            foreach (var s in add) { var d = s.Domain; double t0 = mSegs.Count == 0 ? d.T0 : Domain.T1; s.Domain = new Interval(t0, t0 + d.Length); mSegs.Add(s); Rebuild(); }
            return true;
        }
        internal void Prepend(Curve curve)
        {
            var old = mSegs; mSegs = new List<Curve>(); Append(curve); foreach (var s in old) Append(s);
        }
        void Rebuild()
        {
            var p = new List<Point3d>(); var t = new List<double>();
            foreach (var s in mSegs) for (int i = p.Count == 0 ? 0 : 1; i < s.mP.Count; i++) { p.Add(s.mP[i]); t.Add(s.mT[i]); }
            SetPts(p, t);
        }
        internal override void AfterEdit()
        {
            var segs = new List<Curve>();
            for (int i = 0; i + 1 < mP.Count; i++) segs.Add(new LineCurve(new Line(mP[i], mP[i + 1]), mT[i], mT[i + 1]));
            if (mSegs.Count > 0 && mSegs.All(s => s is LineCurve) || mSegs.Count == 0) mSegs = segs;
            else
            {
                var old = mSegs; mSegs = new List<Curve>();
                foreach (var s in old)
                {
                    var d = s.Domain; var q = new List<Point3d>(); var u = new List<double>();
                    for (int i = 0; i < mP.Count; i++) if (mT[i] >= Math.Min(d.T0, d.T1) - 1e-12 && mT[i] <= Math.Max(d.T0, d.T1) + 1e-12) { q.Add(mP[i]); u.Add(mT[i]); }
                    if (q.Count >= 2) { var c = s.DuplicateCurve(); c.SetPts(q, u); mSegs.Add(c); }
                }
            }
        }
        public override bool Reverse()
        {
            var d = Domain; var segs = mSegs.Select(s => s.DuplicateCurve()).Reverse().ToList(); mSegs.Clear();
            foreach (var s in segs) { s.Reverse(); Append(s); }
            Domain = d; return true;
        }
        internal override void Remap(Interval d, Interval value)
        {
            foreach (var g in mSegs) { var sd = g.Domain; g.Domain = new Interval(value.ParameterAt(d.NormalizedParameterAt(sd.T0)), value.ParameterAt(d.NormalizedParameterAt(sd.T1))); }
            Rebuild();
        }
        public override bool Transform(Transform x) { foreach (var g in mSegs) g.Transform(x); Rebuild(); return true; }
        public override Curve DuplicateCurve() => new PolyCurve(this);
    }
}
