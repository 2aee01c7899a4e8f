using System;
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Meshing of planar-faced breps into finite element meshes.
    /// </summary>
    internal static class MeshUtility
    {
        internal class MeshOptions
        {
            internal double Tolerance, EdgeCoincidenceTolerance, AngleTolerance;
            internal bool AllowNewVertices, MeshDominantOverPoints;
            internal MeshOptions(double tol) { Tolerance = tol; EdgeCoincidenceTolerance = tol; }
        }
        /// <summary>
        /// One mesh of all faces, triangulated (Delaunay) over each face's corners, the points that lie on
        /// the face (within Tolerance of its plane; within EdgeCoincidenceTolerance of an edge they go onto
        /// it) and, with AllowNewVertices, vertices along the edges and inside no further apart than
        /// edgeLength. A point within EdgeCoincidenceTolerance of a new vertex takes its place, unless
        /// MeshDominantOverPoints. Triangles with an angle under AngleTolerance are left out; faces share
        /// vertices within Tolerance. Null (and a log line) when it fails.
        /// </summary>
        internal static Mesh CreateMeshFromFacetedBrep(Brep brep, List<Point3d> points, double edgeLength, MeshOptions options, ref string log)
        {
            Mesh m = new Mesh();
            foreach (BrepFace face in brep == null ? Enumerable.Empty<BrepFace>() : brep.Faces)
            {
                Plane pl;
                if (!face.TryGetPlane(out pl, options.Tolerance))
                {
                    m = null;
                    break;
                }
                List<Polyline> outline = face.DuplicateFace(false).DuplicateEdgeCurves().Select(c => { Polyline p; c.TryGetPolyline(out p); return p; }).ToList();
                // Face coordinates along the first edge, so that a rectangle's grid lies along its sides.
                pl = new Plane(outline[0][0], outline[0][1] - outline[0][0], Vector3d.CrossProduct(pl.ZAxis, outline[0][1] - outline[0][0]));
                List<List<Point3d>> loops = outline.Select(p => p.Select(x => Local(pl, x)).ToList()).ToList();
                List<Line> edges = loops.SelectMany(l => l.Skip(1).Select((x, i) => new Line(l[i], x))).ToList();
                List<Point3d> v = new List<Point3d>();
                foreach (Line e in edges)
                {
                    int n = options.AllowNewVertices ? Math.Max(1, (int)Math.Ceiling((e.Length - options.Tolerance) / edgeLength)) : 1;
                    for (int k = 0; k < n; k++)
                        v.Add(e.PointAt((double)k / n));
                }
                BoundingBox bb = new BoundingBox(loops[0]);
                for (double x = bb.Min.X + edgeLength; options.AllowNewVertices && x < bb.Max.X; x += edgeLength)
                    for (double y = bb.Min.Y + edgeLength; y < bb.Max.Y; y += edgeLength)
                    {
                        Point3d g = new Point3d(x, y, 0);
                        if (Inside(edges, g) && v.All(w => w.DistanceTo(g) > edgeLength / 2))
                            v.Add(g);
                    }
                foreach (Point3d p in points)
                {
                    Point3d q = Local(pl, p);
                    if (Math.Abs(q.Z) > options.Tolerance)
                        continue;
                    q.Z = 0;
                    Line e = edges.OrderBy(x => x.DistanceTo(q, true)).First();
                    if (e.DistanceTo(q, true) <= options.EdgeCoincidenceTolerance)
                        q = e.ClosestPoint(q, true);
                    else if (!Inside(edges, q))
                        continue;
                    int near = v.FindIndex(w => w.DistanceTo(q) <= options.EdgeCoincidenceTolerance);
                    if (near < 0)
                        v.Add(q);
                    else if (!options.MeshDominantOverPoints && !loops.Any(l => l.Contains(v[near])))
                        v[near] = q;
                }
                foreach (int[] t in Delaunay(v))
                {
                    Point3d a = v[t[0]], b = v[t[1]], c = v[t[2]];
                    double angle = Math.Min(Vector3d.VectorAngle(b - a, c - a), Math.Min(Vector3d.VectorAngle(c - b, a - b), Vector3d.VectorAngle(a - c, b - c)));
                    if (angle >= options.AngleTolerance && Inside(edges, new Point3d((a.X + b.X + c.X) / 3, (a.Y + b.Y + c.Y) / 3, 0)))
                        m.Faces.AddFace(Vertex(m, pl.PointAt(a.X, a.Y), options.Tolerance), Vertex(m, pl.PointAt(b.X, b.Y), options.Tolerance), Vertex(m, pl.PointAt(c.X, c.Y), options.Tolerance));
                }
            }
            if (m == null || m.Faces.Count == 0)
            {
                log += "Meshing failed";
                return null;
            }
            return m;
        }
        static Point3d Local(Plane pl, Point3d p)
        {
            Point3d q;
            pl.RemapToPlaneSpace(p, out q);
            return q;
        }
        /// <summary>Crossings of a ray in +x: odd inside the outer loop and outside the holes.</summary>
        static bool Inside(List<Line> edges, Point3d p)
        {
            return edges.Count(e => (e.From.Y > p.Y) != (e.To.Y > p.Y) && p.X < e.From.X + (p.Y - e.From.Y) * (e.To.X - e.From.X) / (e.To.Y - e.From.Y)) % 2 == 1;
        }
        static int Vertex(Mesh m, Point3d p, double tol)
        {
            for (int i = 0; i < m.Vertices.Count; i++)
                if (((Point3d)m.Vertices[i]).DistanceTo(p) <= tol)
                    return i;
            return m.Vertices.Add(p);
        }
        /// <summary>Bowyer-Watson triangulation of points in the xy plane, counter-clockwise triangles.</summary>
        static List<int[]> Delaunay(List<Point3d> v)
        {
            int n = v.Count;
            BoundingBox bb = new BoundingBox(v);
            double d = 100 * (bb.Max - bb.Min).Length;
            List<Point3d> p = new List<Point3d>(v) { bb.Min + new Vector3d(-d, -d, 0), bb.Min + new Vector3d(d, -d, 0), bb.Min + new Vector3d(0, d, 0) };
            List<int[]> tris = new List<int[]> { new[] { n, n + 1, n + 2 } };
            for (int i = 0; i < n; i++)
            {
                // The triangles whose circle holds the point, joined by edges to the one that holds it.
                List<int[]> bad = new List<int[]> { tris.First(t => Left(p[t[0]], p[t[1]], p[i]) && Left(p[t[1]], p[t[2]], p[i]) && Left(p[t[2]], p[t[0]], p[i])) };
                for (int k = 0; k < bad.Count; k++)
                    bad.AddRange(tris.Where(t => !bad.Contains(t) && t.Count(bad[k].Contains) == 2 && InCircle(p[t[0]], p[t[1]], p[t[2]], p[i])).ToList());
                List<int[]> rim = bad.SelectMany(t => new[] { new[] { t[0], t[1] }, new[] { t[1], t[2] }, new[] { t[2], t[0] } }).ToList();
                rim = rim.Where(e => !rim.Any(o => o[0] == e[1] && o[1] == e[0])).ToList();
                tris = tris.Except(bad).Concat(rim.Select(e => new[] { e[0], e[1], i })).ToList();
            }
            return tris.Where(t => t.All(k => k < n)).ToList();
        }
        static bool Left(Point3d a, Point3d b, Point3d p)
        {
            return (b.X - a.X) * (p.Y - a.Y) - (b.Y - a.Y) * (p.X - a.X) >= 0;
        }
        static bool InCircle(Point3d a, Point3d b, Point3d c, Point3d p)
        {
            double ax = a.X - p.X, ay = a.Y - p.Y, bx = b.X - p.X, by = b.Y - p.Y, cx = c.X - p.X, cy = c.Y - p.Y;
            return (ax * ax + ay * ay) * (bx * cy - cx * by) - (bx * bx + by * by) * (ax * cy - cx * ay) + (cx * cx + cy * cy) * (ax * by - bx * ay) > 0;
        }
    }
}
