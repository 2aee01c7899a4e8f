// Stand-in for the Rhino 8 host SDK (RhinoCommon): Rhino.Geometry value types with real maths.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rhino.Geometry
{
    public enum PlaneFitResult { Success, Inconclusive, Failure }

    [Serializable]
    public struct Point3d : IEquatable<Point3d>, IComparable<Point3d>
    {
        public double X, Y, Z;
        public Point3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public Point3d(Point3d p) { X = p.X; Y = p.Y; Z = p.Z; }
        public static Point3d Origin => new Point3d(0, 0, 0);
        public static Point3d Unset => new Point3d(RhinoMath.UnsetValue, RhinoMath.UnsetValue, RhinoMath.UnsetValue);
        public bool IsValid => RhinoMath.IsValidDouble(X) && RhinoMath.IsValidDouble(Y) && RhinoMath.IsValidDouble(Z);
        public double DistanceTo(Point3d o) => (this - o).Length;
        public void Transform(Transform x) { this = x * this; }
        public static Point3d operator +(Point3d a, Vector3d b) => new Point3d(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static Point3d operator +(Point3d a, Point3d b) => new Point3d(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static Point3d operator -(Point3d a, Vector3d b) => new Point3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static Vector3d operator -(Point3d a, Point3d b) => new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static Point3d operator *(Point3d a, double t) => new Point3d(a.X * t, a.Y * t, a.Z * t);
        public static Point3d operator *(double t, Point3d a) => new Point3d(a.X * t, a.Y * t, a.Z * t);
        public static bool operator ==(Point3d a, Point3d b) => a.X == b.X && a.Y == b.Y && a.Z == b.Z;
        public static bool operator !=(Point3d a, Point3d b) => !(a == b);
        public static explicit operator Vector3d(Point3d p) => new Vector3d(p.X, p.Y, p.Z);
        public static explicit operator Point3d(Vector3d v) => new Point3d(v.X, v.Y, v.Z);
        public static implicit operator Point3d(Point3f p) => new Point3d(p.X, p.Y, p.Z);
        public int CompareTo(Point3d o) => X != o.X ? X.CompareTo(o.X) : Y != o.Y ? Y.CompareTo(o.Y) : Z.CompareTo(o.Z);
        public bool Equals(Point3d o) => this == o;
        public override bool Equals(object o) => o is Point3d p && this == p;
        public override int GetHashCode() => X.GetHashCode() ^ (Y.GetHashCode() * 397) ^ (Z.GetHashCode() * 7919);
        public override string ToString() => RhinoMath.Fmt(X, Y, Z);
    }

    [Serializable]
    public struct Vector3d : IEquatable<Vector3d>, IComparable<Vector3d>
    {
        public double X, Y, Z;
        public Vector3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public static Vector3d Zero => new Vector3d(0, 0, 0);
        public static Vector3d XAxis => new Vector3d(1, 0, 0);
        public static Vector3d YAxis => new Vector3d(0, 1, 0);
        public static Vector3d ZAxis => new Vector3d(0, 0, 1);
        public static Vector3d Unset => new Vector3d(RhinoMath.UnsetValue, RhinoMath.UnsetValue, RhinoMath.UnsetValue);
        public bool IsValid => RhinoMath.IsValidDouble(X) && RhinoMath.IsValidDouble(Y) && RhinoMath.IsValidDouble(Z);
        /// <summary>
        /// Any index other than 0 or 1 reads or writes Z here, negatives included, while
        /// RhinoCommon throws IndexOutOfRangeException outside 0 to 2.
        /// </summary>
        public double this[int i] { get => i == 0 ? X : i == 1 ? Y : Z; set { if (i == 0) X = value; else if (i == 1) Y = value; else Z = value; } }
        public double Length => Math.Sqrt(X * X + Y * Y + Z * Z);
        public double SquareLength => X * X + Y * Y + Z * Z;
        public bool IsZero => X == 0 && Y == 0 && Z == 0;
        public bool IsTiny() => IsTiny(RhinoMath.ZeroTolerance);
        public bool IsTiny(double tol) => Math.Abs(X) <= tol && Math.Abs(Y) <= tol && Math.Abs(Z) <= tol;
        public bool Unitize()
        {
            double l = Length;
            if (l <= 0 || !IsValid) return false;
            X /= l; Y /= l; Z /= l; return true;
        }
        public bool Reverse() { X = -X; Y = -Y; Z = -Z; return true; }
        public bool Rotate(double angle, Vector3d axis) { this = Geometry.Transform.Rotation(angle, axis, Point3d.Origin) * this; return true; }
        public int IsParallelTo(Vector3d o) => IsParallelTo(o, RhinoMath.DefaultAngleTolerance);
        public int IsParallelTo(Vector3d o, double angleTol)
        {
            double l = Length * o.Length;
            if (l <= 0) return 0;
            double c = (this * o) / l, ct = Math.Cos(angleTol);
            return c >= ct ? 1 : c <= -ct ? -1 : 0;
        }
        public bool PerpendicularTo(Vector3d v)
        {
            Vector3d r = Math.Abs(v.X) <= Math.Abs(v.Y) && Math.Abs(v.X) <= Math.Abs(v.Z) ? new Vector3d(0, -v.Z, v.Y)
                : Math.Abs(v.Y) <= Math.Abs(v.Z) ? new Vector3d(-v.Z, 0, v.X) : new Vector3d(-v.Y, v.X, 0);
            if (r.IsZero) return false;
            this = r; return true;
        }
        public static Vector3d CrossProduct(Vector3d a, Vector3d b) => new Vector3d(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
        public static double Multiply(Vector3d a, Vector3d b) => a * b;
        public static double VectorAngle(Vector3d a, Vector3d b)
        {
            if (!a.Unitize() || !b.Unitize()) return RhinoMath.UnsetValue;
            double d = Math.Max(-1, Math.Min(1, a * b));
            return Math.Acos(d);
        }
        public static Vector3d operator +(Vector3d a, Vector3d b) => new Vector3d(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static Vector3d operator -(Vector3d a, Vector3d b) => new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static Vector3d operator -(Vector3d a) => new Vector3d(-a.X, -a.Y, -a.Z);
        public static double operator *(Vector3d a, Vector3d b) => a.X * b.X + a.Y * b.Y + a.Z * b.Z;
        public static Vector3d operator *(Vector3d a, double t) => new Vector3d(a.X * t, a.Y * t, a.Z * t);
        public static Vector3d operator *(double t, Vector3d a) => new Vector3d(a.X * t, a.Y * t, a.Z * t);
        public static Vector3d operator /(Vector3d a, double t) => new Vector3d(a.X / t, a.Y / t, a.Z / t);
        public static bool operator ==(Vector3d a, Vector3d b) => a.X == b.X && a.Y == b.Y && a.Z == b.Z;
        public static bool operator !=(Vector3d a, Vector3d b) => !(a == b);
        public int CompareTo(Vector3d o) => X != o.X ? X.CompareTo(o.X) : Y != o.Y ? Y.CompareTo(o.Y) : Z.CompareTo(o.Z);
        public bool Equals(Vector3d o) => this == o;
        public override bool Equals(object o) => o is Vector3d p && this == p;
        public override int GetHashCode() => X.GetHashCode() ^ (Y.GetHashCode() * 397) ^ (Z.GetHashCode() * 7919);
        public override string ToString() => RhinoMath.Fmt(X, Y, Z);
    }

    [Serializable]
    public struct Point3f : IEquatable<Point3f>
    {
        public float X, Y, Z;
        public Point3f(float x, float y, float z) { X = x; Y = y; Z = z; }
        public static explicit operator Point3f(Point3d p) => new Point3f((float)p.X, (float)p.Y, (float)p.Z);
        public static bool operator ==(Point3f a, Point3f b) => a.X == b.X && a.Y == b.Y && a.Z == b.Z;
        public static bool operator !=(Point3f a, Point3f b) => !(a == b);
        public bool Equals(Point3f o) => this == o;
        public override bool Equals(object o) => o is Point3f p && this == p;
        public override int GetHashCode() => X.GetHashCode() ^ (Y.GetHashCode() * 397) ^ (Z.GetHashCode() * 7919);
        public override string ToString() => RhinoMath.Fmt(X, Y, Z);
    }

    [Serializable]
    public struct Vector3f
    {
        public float X, Y, Z;
        public Vector3f(float x, float y, float z) { X = x; Y = y; Z = z; }
        public static explicit operator Vector3f(Vector3d v) => new Vector3f((float)v.X, (float)v.Y, (float)v.Z);
        public override string ToString() => RhinoMath.Fmt(X, Y, Z);
    }

    [Serializable]
    public struct Point2d
    {
        public double X, Y;
        public Point2d(double x, double y) { X = x; Y = y; }
        public override string ToString() => RhinoMath.Fmt(X, Y);
    }

    [Serializable]
    public struct Vector2d
    {
        public double X, Y;
        public Vector2d(double x, double y) { X = x; Y = y; }
        public override string ToString() => RhinoMath.Fmt(X, Y);
    }

    [Serializable]
    public struct Interval : IEquatable<Interval>
    {
        public double T0, T1;
        public Interval(double t0, double t1) { T0 = t0; T1 = t1; }
        public static Interval Unset => new Interval(RhinoMath.UnsetValue, RhinoMath.UnsetValue);
        public bool IsValid => RhinoMath.IsValidDouble(T0) && RhinoMath.IsValidDouble(T1);
        public double Min => Math.Min(T0, T1);
        public double Max => Math.Max(T0, T1);
        public double Mid => 0.5 * (T0 + T1);
        public double Length => T1 - T0;
        public double ParameterAt(double n) => T0 + n * (T1 - T0);
        public double NormalizedParameterAt(double t) => T1 == T0 ? 0 : (t - T0) / (T1 - T0);
        public static bool operator ==(Interval a, Interval b) => a.T0 == b.T0 && a.T1 == b.T1;
        public static bool operator !=(Interval a, Interval b) => !(a == b);
        public bool Equals(Interval o) => this == o;
        public override bool Equals(object o) => o is Interval i && this == i;
        public override int GetHashCode() => T0.GetHashCode() ^ (T1.GetHashCode() * 397);
        public override string ToString() => RhinoMath.Fmt(T0, T1);
    }

    [Serializable]
    public struct Plane : IEquatable<Plane>
    {
        Point3d mOrigin; Vector3d mX, mY, mZ;
        public Plane(Plane p) { this = p; }
        public Plane(Point3d origin, Vector3d normal)
        {
            mOrigin = origin; mZ = normal; mZ.Unitize();
            mX = Vector3d.Zero; mX.PerpendicularTo(mZ); mX.Unitize();
            mY = Vector3d.CrossProduct(mZ, mX); mY.Unitize();
        }
        public Plane(Point3d origin, Vector3d xDirection, Vector3d yDirection)
        {
            mOrigin = origin; mX = xDirection; mX.Unitize();
            mY = yDirection - (yDirection * mX) * mX; mY.Unitize();
            mZ = Vector3d.CrossProduct(mX, mY); mZ.Unitize();
        }
        public Plane(Point3d origin, Point3d xPoint, Point3d yPoint) : this(origin, xPoint - origin, yPoint - origin) { }
        public Point3d Origin { get => mOrigin; set => mOrigin = value; }
        public Vector3d XAxis { get => mX; set => mX = value; }
        public Vector3d YAxis { get => mY; set => mY = value; }
        public Vector3d ZAxis { get => mZ; set => mZ = value; }
        public Vector3d Normal => mZ;
        public static Plane WorldXY => new Plane { mOrigin = Point3d.Origin, mX = Vector3d.XAxis, mY = Vector3d.YAxis, mZ = Vector3d.ZAxis };
        public static Plane Unset => new Plane { mOrigin = Point3d.Unset, mX = Vector3d.Unset, mY = Vector3d.Unset, mZ = Vector3d.Unset };
        public bool IsValid => mOrigin.IsValid && mZ.IsValid && !mZ.IsTiny() && !mX.IsTiny() && !mY.IsTiny();
        public Point3d PointAt(double u, double v) => mOrigin + u * mX + v * mY;
        public Point3d PointAt(double u, double v, double w) => mOrigin + u * mX + v * mY + w * mZ;
        public Point3d ClosestPoint(Point3d p) => p - ((p - mOrigin) * mZ) * mZ;
        public bool ClosestParameter(Point3d p, out double s, out double t) { var d = p - mOrigin; s = d * mX; t = d * mY; return true; }
        public double DistanceTo(Point3d p) => (p - mOrigin) * mZ;
        public bool RemapToPlaneSpace(Point3d p, out Point3d mapped)
        {
            var d = p - mOrigin; mapped = new Point3d(d * mX, d * mY, d * mZ); return true;
        }
        public bool Flip() { var t = mX; mX = mY; mY = t; mZ = -mZ; return true; }
        public bool Transform(Transform x)
        {
            Point3d o = x * mOrigin, px = x * (mOrigin + mX), py = x * (mOrigin + mY);
            this = new Plane(o, px - o, py - o); return true;
        }
        public static PlaneFitResult FitPlaneToPoints(IEnumerable<Point3d> points, out Plane plane) => FitPlaneToPoints(points, out plane, out _);
        public static PlaneFitResult FitPlaneToPoints(IEnumerable<Point3d> points, out Plane plane, out double maximumDeviation)
        {
            plane = Unset; maximumDeviation = 0;
            var pts = points?.ToList() ?? new List<Point3d>();
            if (pts.Count < 3) return PlaneFitResult.Failure;
            var c = new Point3d(pts.Average(p => p.X), pts.Average(p => p.Y), pts.Average(p => p.Z));
            var m = new double[3, 3];
            foreach (var p in pts)
            {
                var d = p - c;
                for (int i = 0; i < 3; i++) for (int j = 0; j < 3; j++) m[i, j] += d[i] * d[j];
            }
            RhinoMath.SymEigen(m, out var vals, out var vecs);
            int k = 0; for (int i = 1; i < 3; i++) if (vals[i] < vals[k]) k = i;
            var n = new Vector3d(vecs[0, k], vecs[1, k], vecs[2, k]);
            if (!n.Unitize()) return PlaneFitResult.Failure;
            var sorted = vals.OrderBy(v => v).ToArray();
            if (sorted[1] <= RhinoMath.ZeroTolerance * Math.Max(1, sorted[2])) return PlaneFitResult.Failure;
            int kx = 0; for (int i = 1; i < 3; i++) if (vals[i] > vals[kx]) kx = i;
            var xd = new Vector3d(vecs[0, kx], vecs[1, kx], vecs[2, kx]);
            plane = new Plane(c, xd, Vector3d.CrossProduct(n, xd));
            if (plane.ZAxis * n < 0) plane = new Plane(c, xd, -Vector3d.CrossProduct(n, xd));
            foreach (var p in pts) maximumDeviation = Math.Max(maximumDeviation, Math.Abs(plane.DistanceTo(p)));
            return sorted[0] <= RhinoMath.ZeroTolerance * Math.Max(1, sorted[2]) ? PlaneFitResult.Success : PlaneFitResult.Inconclusive;
        }
        public static bool operator ==(Plane a, Plane b) => a.mOrigin == b.mOrigin && a.mX == b.mX && a.mY == b.mY && a.mZ == b.mZ;
        public static bool operator !=(Plane a, Plane b) => !(a == b);
        public bool Equals(Plane o) => this == o;
        public override bool Equals(object o) => o is Plane p && this == p;
        public override int GetHashCode() => mOrigin.GetHashCode() ^ mZ.GetHashCode();
        public override string ToString() => "Origin=" + mOrigin + " XAxis=" + mX + ", YAxis=" + mY + ", ZAxis=" + mZ;
    }

    [Serializable]
    public struct Transform : IEquatable<Transform>
    {
        public double M00, M01, M02, M03, M10, M11, M12, M13, M20, M21, M22, M23, M30, M31, M32, M33;
        public Transform(double diagonal) : this() { M00 = M11 = M22 = diagonal; M33 = 1; }
        public static Transform Identity => new Transform(1);
        public static Transform ZeroTransformation => new Transform();
        /// <summary>
        /// The flat key r * 4 + c sends pairs such as (0, 5) to M10, and any key past 14 to M33,
        /// where RhinoCommon throws IndexOutOfRangeException for a row or column outside 0 to 3.
        /// </summary>
        public double this[int r, int c]
        {
            get { switch (r * 4 + c) { case 0: return M00; case 1: return M01; case 2: return M02; case 3: return M03; case 4: return M10; case 5: return M11; case 6: return M12; case 7: return M13; case 8: return M20; case 9: return M21; case 10: return M22; case 11: return M23; case 12: return M30; case 13: return M31; case 14: return M32; default: return M33; } }
            set { switch (r * 4 + c) { case 0: M00 = value; break; case 1: M01 = value; break; case 2: M02 = value; break; case 3: M03 = value; break; case 4: M10 = value; break; case 5: M11 = value; break; case 6: M12 = value; break; case 7: M13 = value; break; case 8: M20 = value; break; case 9: M21 = value; break; case 10: M22 = value; break; case 11: M23 = value; break; case 12: M30 = value; break; case 13: M31 = value; break; case 14: M32 = value; break; default: M33 = value; break; } }
        }
        public static Transform Translation(Vector3d m) { var t = Identity; t.M03 = m.X; t.M13 = m.Y; t.M23 = m.Z; return t; }
        public static Transform Scale(Point3d anchor, double s) => Translation((Vector3d)anchor) * new Transform(s) * Translation(-(Vector3d)anchor);
        public static Transform Rotation(double angle, Vector3d axis, Point3d center) => Rotation(Math.Sin(angle), Math.Cos(angle), axis, center);
        public static Transform Rotation(double sin, double cos, Vector3d axis, Point3d center)
        {
            var a = axis; a.Unitize();
            double x = a.X, y = a.Y, z = a.Z, c = cos, s = sin, C = 1 - c;
            var r = Identity;
            r.M00 = c + x * x * C; r.M01 = x * y * C - z * s; r.M02 = x * z * C + y * s;
            r.M10 = y * x * C + z * s; r.M11 = c + y * y * C; r.M12 = y * z * C - x * s;
            r.M20 = z * x * C - y * s; r.M21 = z * y * C + x * s; r.M22 = c + z * z * C;
            return Translation((Vector3d)center) * r * Translation(-(Vector3d)center);
        }
        static Transform Frame(Plane p)
        {
            var a = Identity;
            a.M00 = p.XAxis.X; a.M01 = p.YAxis.X; a.M02 = p.ZAxis.X; a.M03 = p.Origin.X;
            a.M10 = p.XAxis.Y; a.M11 = p.YAxis.Y; a.M12 = p.ZAxis.Y; a.M13 = p.Origin.Y;
            a.M20 = p.XAxis.Z; a.M21 = p.YAxis.Z; a.M22 = p.ZAxis.Z; a.M23 = p.Origin.Z;
            return a;
        }
        public static Transform ChangeBasis(Plane p0, Plane p1) { Frame(p1).TryGetInverse(out var i1); return i1 * Frame(p0); }
        public bool TryGetInverse(out Transform inverse)
        {
            var a = new double[4, 8];
            for (int i = 0; i < 4; i++) { for (int j = 0; j < 4; j++) a[i, j] = this[i, j]; a[i, 4 + i] = 1; }
            inverse = ZeroTransformation;
            for (int c = 0; c < 4; c++)
            {
                int p = c; for (int r = c + 1; r < 4; r++) if (Math.Abs(a[r, c]) > Math.Abs(a[p, c])) p = r;
                if (Math.Abs(a[p, c]) < 1e-300) return false;
                for (int j = 0; j < 8; j++) { var t = a[c, j]; a[c, j] = a[p, j]; a[p, j] = t; }
                double d = a[c, c]; for (int j = 0; j < 8; j++) a[c, j] /= d;
                for (int r = 0; r < 4; r++) if (r != c) { double f = a[r, c]; if (f != 0) for (int j = 0; j < 8; j++) a[r, j] -= f * a[c, j]; }
            }
            for (int i = 0; i < 4; i++) for (int j = 0; j < 4; j++) inverse[i, j] = a[i, 4 + j];
            return true;
        }
        public static Transform operator *(Transform a, Transform b)
        {
            var r = new Transform();
            for (int i = 0; i < 4; i++) for (int j = 0; j < 4; j++) { double s = 0; for (int k = 0; k < 4; k++) s += a[i, k] * b[k, j]; r[i, j] = s; }
            return r;
        }
        public static Point3d operator *(Transform m, Point3d p)
        {
            double w = m.M30 * p.X + m.M31 * p.Y + m.M32 * p.Z + m.M33; if (w == 0) w = 1;
            return new Point3d((m.M00 * p.X + m.M01 * p.Y + m.M02 * p.Z + m.M03) / w, (m.M10 * p.X + m.M11 * p.Y + m.M12 * p.Z + m.M13) / w, (m.M20 * p.X + m.M21 * p.Y + m.M22 * p.Z + m.M23) / w);
        }
        public static Vector3d operator *(Transform m, Vector3d v) => new Vector3d(m.M00 * v.X + m.M01 * v.Y + m.M02 * v.Z, m.M10 * v.X + m.M11 * v.Y + m.M12 * v.Z, m.M20 * v.X + m.M21 * v.Y + m.M22 * v.Z);
        public static bool operator ==(Transform a, Transform b) { for (int i = 0; i < 16; i++) if (a[i / 4, i % 4] != b[i / 4, i % 4]) return false; return true; }
        public static bool operator !=(Transform a, Transform b) => !(a == b);
        public bool Equals(Transform o) => this == o;
        public override bool Equals(object o) => o is Transform t && this == t;
        public override int GetHashCode() => M00.GetHashCode() ^ M03.GetHashCode() ^ M13.GetHashCode() ^ M23.GetHashCode();
        public override string ToString() { var t = this; return string.Join(";", Enumerable.Range(0, 4).Select(i => RhinoMath.Fmt(t[i, 0], t[i, 1], t[i, 2], t[i, 3]))); }
    }

    [Serializable]
    public struct Line : IEquatable<Line>
    {
        public Point3d From, To;
        public Line(Point3d from, Point3d to) { From = from; To = to; }
        public Line(Point3d start, Vector3d span) { From = start; To = start + span; }
        public Line(Point3d start, Vector3d direction, double length) { var d = direction; d.Unitize(); From = start; To = start + d * length; }
        public static Line Unset => new Line(Point3d.Unset, Point3d.Unset);
        public bool IsValid => From.IsValid && To.IsValid && From != To;
        public double Length => From.DistanceTo(To);
        public Vector3d Direction => To - From;
        public Point3d PointAt(double t) => From + t * (To - From);
        public double ClosestParameter(Point3d p) { var d = Direction; double l = d.SquareLength; return l == 0 ? 0 : ((p - From) * d) / l; }
        public Point3d ClosestPoint(Point3d p, bool limitToFiniteSegment)
        {
            double t = ClosestParameter(p); if (limitToFiniteSegment) t = Math.Max(0, Math.Min(1, t)); return PointAt(t);
        }
        public double DistanceTo(Point3d p, bool limitToFiniteSegment) => ClosestPoint(p, limitToFiniteSegment).DistanceTo(p);
        public bool Transform(Transform x) { From = x * From; To = x * To; return true; }
        public static bool operator ==(Line a, Line b) => a.From == b.From && a.To == b.To;
        public static bool operator !=(Line a, Line b) => !(a == b);
        public bool Equals(Line o) => this == o;
        public override bool Equals(object o) => o is Line l && this == l;
        public override int GetHashCode() => From.GetHashCode() ^ (To.GetHashCode() * 31);
        public override string ToString() => From + "," + To;
    }

    [Serializable]
    public struct BoundingBox
    {
        Point3d mMin, mMax;
        public BoundingBox(Point3d min, Point3d max) { mMin = min; mMax = max; }
        public BoundingBox(IEnumerable<Point3d> points) { this = Empty; foreach (var p in points) Union(p); }
        public static BoundingBox Empty => new BoundingBox(new Point3d(1, 0, 0), new Point3d(-1, 0, 0));
        public Point3d Min { get => mMin; set => mMin = value; }
        public Point3d Max { get => mMax; set => mMax = value; }
        public bool IsValid => mMin.IsValid && mMax.IsValid && mMin.X <= mMax.X && mMin.Y <= mMax.Y && mMin.Z <= mMax.Z;
        public void Union(Point3d p)
        {
            if (!p.IsValid) return;
            if (!IsValid) { mMin = mMax = p; return; }
            mMin = new Point3d(Math.Min(mMin.X, p.X), Math.Min(mMin.Y, p.Y), Math.Min(mMin.Z, p.Z));
            mMax = new Point3d(Math.Max(mMax.X, p.X), Math.Max(mMax.Y, p.Y), Math.Max(mMax.Z, p.Z));
        }
        public void Union(BoundingBox b) { if (!b.IsValid) return; Union(b.mMin); Union(b.mMax); }
        public override string ToString() => mMin + " - " + mMax;
    }
}
