// Stand-in for the Rhino 8 host SDK (RhinoCommon): meshes as vertex/face lists, surfaces and breps for
// the planar and edge-surface cases (planar faces keep their boundary loops; an edge surface is a Coons patch).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Rhino.DocObjects;
using Rhino.Geometry.Collections;

namespace Rhino.Geometry
{
    [Serializable]
    public struct MeshFace
    {
        public int A, B, C, D;
        public MeshFace(int a, int b, int c) { A = a; B = b; C = c; D = c; }
        public MeshFace(int a, int b, int c, int d) { A = a; B = b; C = c; D = d; }
        public bool IsTriangle => C == D;
        public bool IsQuad => C != D;
        public bool IsValid() => A >= 0 && B >= 0 && C >= 0 && D >= 0 && A != B && B != C && A != C;
        public MeshFace Flip() => IsQuad ? new MeshFace(A, D, C, B) : new MeshFace(A, C, B);
        public override string ToString() => A + "," + B + "," + C + "," + D;
    }

    /// <summary>
    /// Only GridMinCount affects meshing here, as the grid cells per side of a face without loops;
    /// MaximumEdgeLength has no effect, unlike Rhino, where the meshing settings shape the mesh.
    /// </summary>
    public class MeshingParameters
    {
        public MeshingParameters() { }
        public static MeshingParameters Default => new MeshingParameters { GridMinCount = 4 };
        public static MeshingParameters Coarse => new MeshingParameters { GridMinCount = 2 };
        public static MeshingParameters QualityRenderMesh => new MeshingParameters { GridMinCount = 8 };
        public int GridMinCount { get; set; } = 4;
        public double MaximumEdgeLength { get; set; }
    }

    [Serializable]
    public class Mesh : GeometryBase
    {
        public Mesh()
        {
            Vertices = new MeshVertexList(); Faces = new MeshFaceList(); Normals = new MeshVertexNormalList { mMesh = this };
            VertexColors = new MeshVertexColorList();
        }
        public MeshVertexList Vertices { get; private set; }
        public MeshFaceList Faces { get; private set; }
        public MeshVertexNormalList Normals { get; private set; }
        public MeshVertexColorList VertexColors { get; private set; }
        public override ObjectType ObjectType => ObjectType.Mesh;
        public override bool IsValid => Vertices.Count > 0 && Faces.Count > 0 && Faces.All(f => f.IsValid() && f.D < Vertices.Count);
        internal Vector3d FaceNormal(int i)
        {
            var f = Faces[i]; Point3d a = Vertices[f.A], b = Vertices[f.B], c = Vertices[f.C], d = Vertices[f.D];
            var n = Vector3d.CrossProduct(c - a, (f.IsQuad ? d : c) - b); if (f.IsTriangle) n = Vector3d.CrossProduct(b - a, c - a);
            n.Unitize(); return n;
        }
        /// <summary>
        /// Unlike Rhino, which transforms the stored vertex normals, this stub recomputes them from
        /// the moved faces, so custom normals are replaced.
        /// </summary>
        public override bool Transform(Transform x)
        {
            for (int i = 0; i < Vertices.Count; i++) Vertices[i] = (Point3f)(x * (Point3d)Vertices[i]);
            if (Normals.Count > 0) Normals.ComputeNormals();
            return true;
        }
        public override BoundingBox GetBoundingBox(bool accurate) => new BoundingBox(Vertices.Select(p => (Point3d)p));
        public override GeometryBase Duplicate() => DuplicateMesh();
        public Mesh DuplicateMesh()
        {
            var m = new Mesh(); m.Append(this); return m;
        }
        public void Append(Mesh other)
        {
            if (other == null) return;
            int n = Vertices.Count;
            Vertices.mL.AddRange(other.Vertices.mL);
            foreach (var f in other.Faces) Faces.mL.Add(new MeshFace(f.A + n, f.B + n, f.C + n, f.D + n));
            if (other.Normals.Count == other.Vertices.Count && Normals.Count == n) Normals.mL.AddRange(other.Normals.mL);
            if (other.VertexColors.Count == other.Vertices.Count && VertexColors.Count == n) VertexColors.mL.AddRange(other.VertexColors.mL);
        }
        public bool Compact()
        {
            var used = new SortedSet<int>(Faces.SelectMany(f => new[] { f.A, f.B, f.C, f.D }));
            var map = new Dictionary<int, int>(); var v = new List<Point3f>();
            foreach (int i in used) { map[i] = v.Count; v.Add(Vertices[i]); }
            bool keepN = Normals.Count == Vertices.Count, keepC = VertexColors.Count == Vertices.Count;
            if (keepN) Normals.mL = used.Select(i => Normals[i]).ToList(); else Normals.Clear();
            if (keepC) VertexColors.mL = used.Select(i => VertexColors[i]).ToList(); else VertexColors.Clear();
            Vertices.mL = v; Faces.mL = Faces.Select(f => new MeshFace(map[f.A], map[f.B], map[f.C], map[f.D])).ToList();
            return true;
        }
        /// <summary>
        /// faceNormals is ignored because this stub keeps no face normal list, whereas Rhino also
        /// reverses face normals when it is true.
        /// </summary>
        public void Flip(bool vertexNormals, bool faceNormals, bool faceOrientation)
        {
            if (faceOrientation) Faces.mL = Faces.Select(f => f.Flip()).ToList();
            if (vertexNormals) Normals.mL = Normals.Select(n => new Vector3f(-n.X, -n.Y, -n.Z)).ToList();
        }
        public static Mesh[] CreateFromBrep(Brep brep, MeshingParameters mp)
        {
            if (brep == null) return null;
            var r = new List<Mesh>();
            foreach (var f in brep.Faces) { var m = f.ToMesh(mp ?? MeshingParameters.Default); if (m == null) return null; r.Add(m); }
            return r.ToArray();
        }
        /// <summary>
        /// xCount, yCount and zCount are ignored and each side is a single quad, unlike Rhino,
        /// which splits the sides into that many faces per direction.
        /// </summary>
        public static Mesh CreateFromBox(Box box, int xCount, int yCount, int zCount)
        {
            if (!box.IsValid) return null;
            var m = new Mesh(); var c = box.GetCorners(); m.Vertices.AddVertices(c);
            foreach (var q in BoxFaces) m.Faces.AddFace(q[0], q[1], q[2], q[3]);
            if (box.X.Length * box.Y.Length * box.Z.Length < 0) m.Flip(false, false, true);
            m.Normals.ComputeNormals(); return m;
        }
        internal static readonly int[][] BoxFaces = { new[] { 0, 3, 2, 1 }, new[] { 4, 5, 6, 7 }, new[] { 0, 1, 5, 4 }, new[] { 1, 2, 6, 5 }, new[] { 2, 3, 7, 6 }, new[] { 3, 0, 4, 7 } };
    }

    [Serializable]
    public struct Box
    {
        public Plane Plane; public Interval X, Y, Z;
        public Box(Plane basePlane, Interval xSize, Interval ySize, Interval zSize) { Plane = basePlane; X = xSize; Y = ySize; Z = zSize; }
        public static Box Unset => new Box(Plane.Unset, Interval.Unset, Interval.Unset, Interval.Unset);
        public bool IsValid => Plane.IsValid && X.IsValid && Y.IsValid && Z.IsValid && X.Length != 0 && Y.Length != 0 && Z.Length != 0;
        public Point3d PointAt(double x, double y, double z) => Plane.PointAt(X.ParameterAt(x), Y.ParameterAt(y), Z.ParameterAt(z));
        public Point3d[] GetCorners()
        {
            var b = this;
            return new[] { b.PointAt(0, 0, 0), b.PointAt(1, 0, 0), b.PointAt(1, 1, 0), b.PointAt(0, 1, 0), b.PointAt(0, 0, 1), b.PointAt(1, 0, 1), b.PointAt(1, 1, 1), b.PointAt(0, 1, 1) };
        }
        public bool Transform(Transform x)
        {
            Point3d o = x * Plane.Origin; Vector3d a = x * Plane.XAxis, b = x * Plane.YAxis, c = x * Plane.ZAxis;
            X = new Interval(X.T0 * a.Length, X.T1 * a.Length); Y = new Interval(Y.T0 * b.Length, Y.T1 * b.Length); Z = new Interval(Z.T0 * c.Length, Z.T1 * c.Length);
            Plane = new Plane(o, a, b); return true;
        }
    }

    public abstract class SpaceMorph
    {
        public abstract Point3d MorphPoint(Point3d point);
        /// <summary>
        /// Breps, surfaces and other geometry are left untouched and give false here, while Rhino's
        /// SpaceMorph also morphs breps and surfaces.
        /// </summary>
        public bool Morph(GeometryBase geometry)
        {
            switch (geometry)
            {
                case Point p: p.Location = MorphPoint(p.Location); return true;
                case Curve c: for (int i = 0; i < c.mP.Count; i++) c.mP[i] = MorphPoint(c.mP[i]); c.AfterEdit(); return true;
                case Mesh m: for (int i = 0; i < m.Vertices.Count; i++) m.Vertices[i] = (Point3f)MorphPoint(m.Vertices[i]); return true;
                default: return false;
            }
        }
    }

    public struct ComponentIndex
    {
        public ComponentIndexType ComponentIndexType; public int Index;
        public ComponentIndex(ComponentIndexType type, int index) { ComponentIndexType = type; Index = index; }
        public static ComponentIndex Unset => new ComponentIndex(ComponentIndexType.InvalidType, -1);
    }
    public enum ComponentIndexType { InvalidType = 0, BrepVertex = 1, BrepEdge = 2, BrepFace = 3, BrepTrim = 4, BrepLoop = 5, MeshVertex = 11, MeshFace = 13 }

    [Serializable]
    public abstract class Surface : GeometryBase
    {
        public override ObjectType ObjectType => ObjectType.Surface;
        public abstract Interval Domain(int direction);
        public abstract Point3d PointAt(double u, double v);
        public Vector3d NormalAt(double u, double v)
        {
            var d0 = Domain(0); var d1 = Domain(1); double h0 = d0.Length * 1e-6, h1 = d1.Length * 1e-6;
            var du = PointAt(Math.Min(u + h0, d0.Max), v) - PointAt(Math.Max(u - h0, d0.Min), v);
            var dv = PointAt(u, Math.Min(v + h1, d1.Max)) - PointAt(u, Math.Max(v - h1, d1.Min));
            var n = Vector3d.CrossProduct(du, dv); n.Unitize(); return n;
        }
        public bool TryGetPlane(out Plane plane) => TryGetPlane(out plane, RhinoMath.ZeroTolerance);
        public virtual bool TryGetPlane(out Plane plane, double tol)
        {
            var pts = Grid(8).ToList();
            if (Plane.FitPlaneToPoints(pts, out plane, out double dev) == PlaneFitResult.Failure || dev > tol) { plane = Plane.Unset; return false; }
            var n = NormalAt(Domain(0).Mid, Domain(1).Mid); if (n * plane.ZAxis < 0) plane.Flip();
            return true;
        }
        internal IEnumerable<Point3d> Grid(int n)
        {
            var d0 = Domain(0); var d1 = Domain(1);
            for (int i = 0; i <= n; i++) for (int j = 0; j <= n; j++) yield return PointAt(d0.ParameterAt((double)i / n), d1.ParameterAt((double)j / n));
        }
        public virtual bool ClosestPoint(Point3d p, out double u, out double v)
        {
            var d0 = Domain(0); var d1 = Domain(1); u = d0.Mid; v = d1.Mid; double best = double.MaxValue;
            double s0 = d0.Length, s1 = d1.Length, cu = u, cv = v;
            for (int it = 0; it < 12; it++)
            {
                double bu = cu, bv = cv;
                for (int i = -4; i <= 4; i++) for (int j = -4; j <= 4; j++)
                {
                    double uu = RhinoMath.Clamp(cu + i * s0 / 8, d0.Min, d0.Max), vv = RhinoMath.Clamp(cv + j * s1 / 8, d1.Min, d1.Max);
                    double d = PointAt(uu, vv).DistanceTo(p); if (d < best) { best = d; bu = uu; bv = vv; }
                }
                cu = bu; cv = bv; s0 /= 4; s1 /= 4;
            }
            u = cu; v = cv; return true;
        }
        public Brep ToBrep() { var b = new Brep(); b.mFaces.Add(new BrepFace(b, (Surface)Duplicate(), null)); return b; }
        public override BoundingBox GetBoundingBox(bool accurate) => new BoundingBox(Grid(8));
        internal virtual Mesh GridMesh(int n)
        {
            var m = new Mesh(); var d0 = Domain(0); var d1 = Domain(1);
            for (int j = 0; j <= n; j++) for (int i = 0; i <= n; i++) m.Vertices.Add(PointAt(d0.ParameterAt((double)i / n), d1.ParameterAt((double)j / n)));
            for (int j = 0; j < n; j++) for (int i = 0; i < n; i++) m.Faces.AddFace(j * (n + 1) + i, j * (n + 1) + i + 1, (j + 1) * (n + 1) + i + 1, (j + 1) * (n + 1) + i);
            return m;
        }
    }

    [Serializable]
    public class PlaneSurface : Surface
    {
        Plane mPlane; Interval mX, mY;
        public PlaneSurface(Plane plane, Interval xExtents, Interval yExtents) { mPlane = plane; mX = xExtents; mY = yExtents; }
        public override Interval Domain(int direction) => direction == 0 ? mX : mY;
        public override Point3d PointAt(double u, double v) => mPlane.PointAt(u, v);
        public override bool TryGetPlane(out Plane plane, double tol) { plane = mPlane; return true; }
        public override bool ClosestPoint(Point3d p, out double u, out double v) { mPlane.ClosestParameter(p, out u, out v); u = RhinoMath.Clamp(u, mX.Min, mX.Max); v = RhinoMath.Clamp(v, mY.Min, mY.Max); return true; }
        public override bool Transform(Transform x)
        {
            Point3d o = x * mPlane.Origin; Vector3d a = x * mPlane.XAxis, b = x * mPlane.YAxis;
            mX = new Interval(mX.T0 * a.Length, mX.T1 * a.Length); mY = new Interval(mY.T0 * b.Length, mY.T1 * b.Length);
            mPlane = new Plane(o, a, b); return true;
        }
        public override GeometryBase Duplicate() => new PlaneSurface(mPlane, mX, mY);
    }

    [Serializable]
    public class NurbsSurface : Surface
    {
        internal Curve[] mE;
        internal NurbsSurface(Curve[] edges) { mE = edges; }
        public override Interval Domain(int direction) => new Interval(0, 1);
        Point3d E(int i, double t) { var d = mE[i].Domain; return mE[i].PointAt(d.ParameterAt(t)); }
        public override Point3d PointAt(double u, double v)
        {
            Point3d s = E(0, u), n = E(2, 1 - u), w = E(3, 1 - v), e = E(1, v);
            Point3d p00 = E(0, 0), p10 = E(0, 1), p11 = E(2, 0), p01 = E(2, 1);
            var lc = (1 - v) * s + v * n; var ld = (1 - u) * w + u * e;
            var b = (1 - u) * (1 - v) * p00 + u * (1 - v) * p10 + u * v * p11 + (1 - u) * v * p01;
            return lc + (Vector3d)ld - (Vector3d)b;
        }
        public override bool Transform(Transform x) { foreach (var c in mE) c.Transform(x); return true; }
        public override GeometryBase Duplicate() => new NurbsSurface(mE.Select(c => c.DuplicateCurve()).ToArray());
    }

    [Serializable]
    public class BrepFace : Surface
    {
        internal Surface mSrf; internal List<List<Point3d>> mLoops; Brep mBrep;
        internal BrepFace(Brep b, Surface s, List<List<Point3d>> loops) { mBrep = b; mSrf = s; mLoops = loops; }
        public override Interval Domain(int direction) => mSrf.Domain(direction);
        public override Point3d PointAt(double u, double v) => mSrf.PointAt(u, v);
        public override bool ClosestPoint(Point3d p, out double u, out double v) => mSrf.ClosestPoint(p, out u, out v);
        public override bool TryGetPlane(out Plane plane, double tol) => mSrf.TryGetPlane(out plane, tol);
        public override bool Transform(Transform x) { mSrf.Transform(x); if (mLoops != null) foreach (var l in mLoops) for (int i = 0; i < l.Count; i++) l[i] = x * l[i]; return true; }
        public override BoundingBox GetBoundingBox(bool accurate) => mLoops == null ? mSrf.GetBoundingBox(accurate) : new BoundingBox(mLoops[0]);
        public override GeometryBase Duplicate() => DuplicateFace(false);
        /// <summary>
        /// duplicateMeshes is ignored in this stub.
        /// </summary>
        public Brep DuplicateFace(bool duplicateMeshes) { var b = new Brep(); b.mFaces.Add(Copy(b)); return b; }
        internal BrepFace Copy(Brep b) => new BrepFace(b, (Surface)mSrf.Duplicate(), mLoops?.Select(l => new List<Point3d>(l)).ToList());
        internal IEnumerable<Curve> Boundary()
        {
            if (mLoops != null) return mLoops.Select(l => (Curve)new PolylineCurve(l));
            var d0 = Domain(0); var d1 = Domain(1); int n = 16;
            Func<Func<double, Point3d>, Curve> edge = f => new PolylineCurve(Enumerable.Range(0, n + 1).Select(i => f((double)i / n)));
            return new[] {
                edge(t => PointAt(d0.ParameterAt(t), d1.Min)), edge(t => PointAt(d0.Max, d1.ParameterAt(t))),
                edge(t => PointAt(d0.ParameterAt(1 - t), d1.Max)), edge(t => PointAt(d0.Min, d1.ParameterAt(1 - t))) };
        }
        internal Mesh ToMesh(MeshingParameters mp)
        {
            if (mLoops == null) return mSrf.GridMesh(Math.Max(1, mp.GridMinCount));
            if (!TryGetPlane(out Plane pl)) return null;
            var poly = RhinoMath.Bridge(mLoops, pl);
            var tri = RhinoMath.EarClip(poly, pl);
            if (tri == null) return null;
            var m = new Mesh(); m.Vertices.AddVertices(poly);
            for (int i = 0; i + 2 < tri.Count; i += 3) m.Faces.AddFace(tri[i], tri[i + 1], tri[i + 2]);
            m.Compact(); m.Normals.ComputeNormals(); return m;
        }
    }

    [Serializable]
    public class Brep : GeometryBase
    {
        internal List<BrepFace> mFaces = new List<BrepFace>();
        public BrepFaceList Faces => new BrepFaceList(this);
        public override ObjectType ObjectType => ObjectType.Brep;
        /// <summary>
        /// Only checks that faces exist, unlike Rhino, where IsValid checks the whole brep
        /// structure.
        /// </summary>
        public override bool IsValid => mFaces.Count > 0;
        public override bool Transform(Transform x) { foreach (var f in mFaces) f.Transform(x); return true; }
        public override BoundingBox GetBoundingBox(bool accurate) { var b = BoundingBox.Empty; foreach (var f in mFaces) b.Union(f.GetBoundingBox(accurate)); return b; }
        public override GeometryBase Duplicate() => DuplicateBrep();
        public Brep DuplicateBrep() { var b = new Brep(); b.mFaces.AddRange(mFaces.Select(f => f.Copy(b))); return b; }
        /// <summary>
        /// Each face gives its own boundary, so an edge shared by two faces comes back twice and
        /// planar faces give polylines; Rhino returns each edge once as its own curve.
        /// </summary>
        public Curve[] DuplicateEdgeCurves() => mFaces.SelectMany(f => f.Boundary()).ToArray();
        /// <summary>
        /// Both flags are ignored and edges shared by two faces are included, whereas Rhino returns
        /// only naked edges, those used by a single face.
        /// </summary>
        public Curve[] DuplicateNakedEdgeCurves(bool nakedOuter, bool nakedInner) => DuplicateEdgeCurves();
        public bool ClosestPoint(Point3d testPoint, out Point3d closestPoint, out ComponentIndex ci, out double s, out double t, double maximumDistance, out Vector3d normal)
        {
            closestPoint = Point3d.Unset; ci = ComponentIndex.Unset; s = t = 0; normal = Vector3d.Unset; double best = double.MaxValue;
            for (int i = 0; i < mFaces.Count; i++)
            {
                var f = mFaces[i]; f.ClosestPoint(testPoint, out double u, out double v); var p = f.PointAt(u, v); double d = p.DistanceTo(testPoint);
                if (d < best) { best = d; closestPoint = p; ci = new ComponentIndex(ComponentIndexType.BrepFace, i); s = u; t = v; normal = f.NormalAt(u, v); }
            }
            return best < double.MaxValue && (maximumDistance <= 0 || best <= maximumDistance);
        }
        public Point3d ClosestPoint(Point3d p) { ClosestPoint(p, out var c, out _, out _, out _, 0, out _); return c; }
        public static Brep CreateFromBox(Box box) => box.IsValid ? CreateFromBox(box.GetCorners()) : null;
        internal static Brep CreateFromBox(Point3d[] c)
        {
            var r = new Brep();
            foreach (var q in Mesh.BoxFaces) r.mFaces.Add(PlanarFace(r, q.Select(i => c[i]).Concat(new[] { c[q[0]] }).ToList(), null));
            return r;
        }
        static BrepFace PlanarFace(Brep b, List<Point3d> outer, List<List<Point3d>> inner)
        {
            Plane.FitPlaneToPoints(outer, out Plane pl);
            var n = Vector3d.Zero; for (int i = 1; i < outer.Count; i++) n += Vector3d.CrossProduct(outer[i - 1] - outer[0], outer[i] - outer[0]);
            if (n * pl.ZAxis < 0) pl.Flip();
            var loops = new List<List<Point3d>> { outer }; if (inner != null) loops.AddRange(inner);
            var bb = new BoundingBox(outer.Select(p => { pl.RemapToPlaneSpace(p, out var q); return q; }));
            return new BrepFace(b, new PlaneSurface(pl, new Interval(bb.Min.X, bb.Max.X), new Interval(bb.Min.Y, bb.Max.Y)), loops);
        }
        public static Brep[] CreatePlanarBreps(Curve inputLoop, double tolerance) => CreatePlanarBreps(new[] { inputLoop }, tolerance);
        public static Brep[] CreatePlanarBreps(IEnumerable<Curve> inputLoops) => CreatePlanarBreps(inputLoops, RhinoMath.SqrtEpsilon);
        public static Brep[] CreatePlanarBreps(IEnumerable<Curve> inputLoops, double tolerance)
        {
            var loops = new List<List<Point3d>>();
            foreach (var c in inputLoops)
            {
                if (c == null || c.PointAtStart.DistanceTo(c.PointAtEnd) > Math.Max(tolerance, RhinoMath.ZeroTolerance) || !c.TryGetPlane(out _, Math.Max(tolerance, RhinoMath.SqrtEpsilon))) return null;
                var p = new List<Point3d>(c.mP); p[p.Count - 1] = p[0]; loops.Add(p);
            }
            if (loops.Count == 0) return null;
            Plane.FitPlaneToPoints(loops.SelectMany(l => l), out Plane pl, out double dev);
            if (dev > Math.Max(tolerance, RhinoMath.SqrtEpsilon)) return null;
            var order = loops.OrderByDescending(l => Math.Abs(RhinoMath.Area2(l, pl))).ToList(); var used = new bool[order.Count]; var r = new List<Brep>();
            for (int i = 0; i < order.Count; i++)
            {
                if (used[i]) continue; used[i] = true; var inner = new List<List<Point3d>>();
                for (int j = i + 1; j < order.Count; j++)
                    if (!used[j] && RhinoMath.InPolygon(order[i], order[j][0], pl) && !inner.Any(h => RhinoMath.InPolygon(h, order[j][0], pl))) { used[j] = true; inner.Add(order[j]); }
                var b = new Brep(); b.mFaces.Add(PlanarFace(b, order[i], inner)); r.Add(b);
            }
            return r.ToArray();
        }
        public static Brep CreateEdgeSurface(IEnumerable<Curve> curves)
        {
            var c = curves?.Where(x => x != null).Select(x => x.DuplicateCurve()).ToList();
            if (c == null || c.Count < 2 || c.Count > 4) return null;
            if (c.Count == 2) { c = new List<Curve> { c[0], new LineCurve(c[0].PointAtEnd, c[1].PointAtStart), c[1], new LineCurve(c[1].PointAtEnd, c[0].PointAtStart) }; }
            else
            {
                var chain = new List<Curve> { c[0] }; c.RemoveAt(0);
                while (c.Count > 0)
                {
                    var end = chain[chain.Count - 1].PointAtEnd; int k = -1; bool rev = false; double best = double.MaxValue;
                    for (int i = 0; i < c.Count; i++)
                    {
                        double d0 = c[i].PointAtStart.DistanceTo(end), d1 = c[i].PointAtEnd.DistanceTo(end);
                        if (d0 < best) { best = d0; k = i; rev = false; }
                        if (d1 < best) { best = d1; k = i; rev = true; }
                    }
                    if (rev) c[k].Reverse(); chain.Add(c[k]); c.RemoveAt(k);
                }
                c = chain;
                if (c.Count == 3) c.Add(new LineCurve(c[2].PointAtEnd, c[2].PointAtEnd));
            }
            var s = new NurbsSurface(new[] { c[0], c[1], c[2], c[3] });
            var b = new Brep(); b.mFaces.Add(new BrepFace(b, s, null)); return b;
        }
    }
}

namespace Rhino.Geometry.Collections
{
    [Serializable]
    public abstract class MeshList<T> : IEnumerable<T>
    {
        internal List<T> mL = new List<T>();
        public int Count => mL.Count;
        public T this[int i] { get => mL[i]; set => mL[i] = value; }
        public void Clear() => mL.Clear();
        public IEnumerator<T> GetEnumerator() => mL.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => mL.GetEnumerator();
    }

    [Serializable]
    public class MeshVertexList : MeshList<Point3f>
    {
        public int Add(double x, double y, double z) { mL.Add(new Point3f((float)x, (float)y, (float)z)); return mL.Count - 1; }
        public int Add(Point3d p) => Add(p.X, p.Y, p.Z);
        public void AddVertices(IEnumerable<Point3d> pts) { foreach (var p in pts) Add(p); }
    }

    [Serializable]
    public class MeshFaceList : MeshList<MeshFace>
    {
        public int AddFace(int a, int b, int c) { mL.Add(new MeshFace(a, b, c)); return mL.Count - 1; }
        public int AddFace(int a, int b, int c, int d) { mL.Add(new MeshFace(a, b, c, d)); return mL.Count - 1; }
        public MeshFace GetFace(int i) => mL[i];
    }

    [Serializable]
    public class MeshVertexNormalList : MeshList<Vector3f>
    {
        internal Mesh mMesh;
        public bool ComputeNormals()
        {
            var n = new Vector3d[mMesh.Vertices.Count];
            for (int i = 0; i < mMesh.Faces.Count; i++)
            {
                var f = mMesh.Faces[i]; var fn = mMesh.FaceNormal(i);
                n[f.A] += fn; n[f.B] += fn; n[f.C] += fn; if (f.IsQuad) n[f.D] += fn;
            }
            mL = n.Select(v => { v.Unitize(); return (Vector3f)v; }).ToList(); return true;
        }
    }

    [Serializable]
    public class MeshVertexColorList : MeshList<Color>
    {
        public int Add(Color c) { mL.Add(c); return mL.Count - 1; }
    }

    [Serializable]
    public class BrepFaceList : IEnumerable<BrepFace>
    {
        readonly Brep mB; internal BrepFaceList(Brep b) { mB = b; }
        public int Count => mB.mFaces.Count;
        public BrepFace this[int i] => mB.mFaces[i];
        public IEnumerator<BrepFace> GetEnumerator() => mB.mFaces.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
