using System.Collections.Generic;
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
        /// <summary>One mesh of all faces, with edges no longer than edgeLength; null (and a log line) when it fails.</summary>
        internal static Mesh CreateMeshFromFacetedBrep(Brep brep, List<Point3d> points, double edgeLength, MeshOptions options, ref string log)
        {
            Mesh[] parts = brep == null ? null : Mesh.CreateFromBrep(brep, new MeshingParameters() { MaximumEdgeLength = edgeLength });
            if (parts == null || parts.Length == 0)
            {
                log += "Meshing failed";
                return null;
            }
            Mesh m = new Mesh();
            foreach (Mesh p in parts) m.Append(p);
            return m;
        }
    }
}
