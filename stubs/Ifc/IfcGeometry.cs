// Replacement for the IFC toolkit (namespace ZenviNia.Ifc): vertices, faces, face sets, slabs, materials
// and profiles, with the conversions to Rhino geometry the callers use.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Rhino.Collections;
using Rhino.Geometry;

namespace ZenviNia.Ifc
{
    public abstract class IfcRepresentationItem : IfcEntity
    {
        protected IfcRepresentationItem(DatabaseIfc db) : base(db) { }
        public class GeometryOptimizeOptions
        {
            public double NodeTolerance, Tolerance, AngleToleranceRadians;
            public GeometryOptimizeOptions(double nodeTolerance, double tolerance, double angleToleranceRadians) { NodeTolerance = nodeTolerance; Tolerance = tolerance; AngleToleranceRadians = angleToleranceRadians; }
        }
        public class GeometryGenerateOptions : GeometryOptimizeOptions
        {
            public bool Precise;
            public GeometryGenerateOptions(double nodeTolerance, double tolerance, double angleToleranceRadians) : base(nodeTolerance, tolerance, angleToleranceRadians) { }
        }
        public class ConvertCurveOptions
        {
            public DatabaseIfc Database;
            public ConvertCurveOptions(DatabaseIfc db) { Database = db; }
        }
    }
    public class IfcVertexPoint : IfcRepresentationItem
    {
        public IfcCartesianPoint VertexGeometry;
        public IfcVertexPoint(DatabaseIfc db, Point3d point, List<int> lDp) : base(db) { VertexGeometry = new IfcCartesianPoint(db, point.X, point.Y, point.Z); }
        public Point3d Location { get { return VertexGeometry.Location; } }
    }
    public class IfcFace : IfcRepresentationItem
    {
        /// <summary>
        /// The IFC schema gives IfcFace a set of IfcFaceBound loops; this stub keeps one list of
        /// vertices, so a face has a single outline and no holes.
        /// </summary>
        public List<IfcVertexPoint> Bound;
        public IfcFace(List<IfcVertexPoint> bound, List<int> lDp) : base(bound[0].mDatabase) { Bound = bound; }
        internal List<Point3d> Points() { return Bound.Select(x => x.Location).ToList(); }
        /// <summary>A planar Brep bounded by the face's vertices, or null when they give no planar region.</summary>
        public Brep GetBrep(GeometryGenerateOptions options)
        {
            List<Point3d> pts = Points();
            Polyline polyline = new Polyline(pts);
            polyline.Add(pts[0]);
            Brep[] breps = Brep.CreatePlanarBreps(new CurveList(new Curve[] { new PolylineCurve(polyline) }), options.Tolerance);
            return breps == null || breps.Length == 0 ? null : breps[0];
        }
    }
    public class IfcConnectedFaceSet : IfcRepresentationItem
    {
        public List<IfcFace> CfsFaces;
        public IfcConnectedFaceSet(List<IfcFace> faces) : base(faces[0].mDatabase) { CfsFaces = faces; }
        public BoundingBox GetBoundingBox(bool accurate) { return new BoundingBox(CfsFaces.SelectMany(x => x.Points())); }
        /// <summary>
        /// Shares vertices that lie within the node tolerance and merges faces of one plane that share
        /// edges into one face wherever their outer boundary is a single loop.
        /// </summary>
        public void optimize(GeometryOptimizeOptions options, ZenviNia.Geometry.NodeOctree octree)
        {
            double tol = Math.Max(options.NodeTolerance, options.Tolerance);
            List<IfcVertexPoint> shared = new List<IfcVertexPoint>();
            List<IfcFace> faces = new List<IfcFace>();
            foreach (IfcFace face in CfsFaces)
            {
                List<IfcVertexPoint> bound = new List<IfcVertexPoint>();
                foreach (IfcVertexPoint p in face.Bound)
                {
                    IfcVertexPoint v = shared.FirstOrDefault(x => x.Location.DistanceTo(p.Location) <= tol);
                    if (v == null)
                        shared.Add(v = p);
                    if (bound.Count == 0 || bound[bound.Count - 1] != v)
                        bound.Add(v);
                }
                if (bound.Count > 1 && bound[0] == bound[bound.Count - 1])
                    bound.RemoveAt(bound.Count - 1);
                if (bound.Count > 2)
                    faces.Add(bound.SequenceEqual(face.Bound) ? face : new IfcFace(bound, new List<int>()));
            }
            List<IfcFace> result = new List<IfcFace>();
            while (faces.Count > 0)
            {
                List<Point3d> first = faces[0].Points();
                Vector3d n = Vector3d.Zero;
                for (int i = 0; i < first.Count; i++)
                    n += Vector3d.CrossProduct(first[i] - first[0], first[(i + 1) % first.Count] - first[0]);
                n.Unitize();
                List<IfcFace> group = faces.Where(f => f.Points().All(p => Math.Abs((p - first[0]) * n) <= tol)).ToList();
                faces = faces.Except(group).ToList();
                // Edges used in both directions are inside the group; the rest chain into the boundary.
                List<Tuple<IfcVertexPoint, IfcVertexPoint>> edges = group.SelectMany(f => f.Bound.Select((v, i) => Tuple.Create(v, f.Bound[(i + 1) % f.Bound.Count]))).ToList();
                List<Tuple<IfcVertexPoint, IfcVertexPoint>> boundary = edges.Where(e => !edges.Any(o => o.Item1 == e.Item2 && o.Item2 == e.Item1)).ToList();
                List<IfcVertexPoint> loop = new List<IfcVertexPoint>();
                Tuple<IfcVertexPoint, IfcVertexPoint> edge = boundary.FirstOrDefault();
                while (edge != null && loop.Count < boundary.Count && boundary.Count(e => e.Item1 == edge.Item1) == 1)
                {
                    loop.Add(edge.Item1);
                    edge = boundary.FirstOrDefault(e => e.Item1 == edge.Item2);
                }
                if (group.Count > 1 && loop.Count == boundary.Count && edge == boundary[0])
                    result.Add(new IfcFace(loop, new List<int>()));
                else
                    result.AddRange(group);
            }
            CfsFaces = result;
        }
    }
    public class IfcMaterial : IfcEntity
    {
        public string Name;
        public IfcMaterial(DatabaseIfc db, string name) : base(db) { Name = name; }
    }
    public class IfcMaterialLayer : IfcEntity
    {
        public IfcMaterial Material;
        public double LayerThickness;
        public string Name;
        public IfcMaterialLayer(IfcMaterial material, double thickness, string name) : base(material.mDatabase) { Material = material; LayerThickness = thickness; Name = name; }
    }
    public class IfcMaterialLayerSet : IfcEntity
    {
        public List<IfcMaterialLayer> MaterialLayers;
        public string LayerSetName;
        public IfcMaterialLayerSet(IfcMaterialLayer layer, string name) : base(layer.mDatabase) { MaterialLayers = new List<IfcMaterialLayer>() { layer }; LayerSetName = name; }
        public double Thickness { get { return MaterialLayers.Sum(x => x.LayerThickness); } }
    }
    public enum IfcSlabTypeEnum { FLOOR }
    public class IfcSlabType : IfcRoot
    {
        /// <summary>
        /// In the IFC schema a type gets its material layer set through a material association
        /// relationship, not through an attribute of its own as here.
        /// </summary>
        public IfcMaterialLayerSet MaterialLayerSet;
        public IfcSlabTypeEnum PredefinedType;
        public IfcSlabType(string name, IfcMaterialLayerSet layerSet, IfcSlabTypeEnum type) : base(layerSet.mDatabase) { Name = name; MaterialLayerSet = layerSet; PredefinedType = type; }
        public IfcMaterialLayerSet getMaterialLayerSet() { return MaterialLayerSet; }
    }
    /// <summary>A slab: the outline of a planar Brep extruded by Depth along its normal (negative depth goes below the outline).</summary>
    public class IfcSlab : IfcObjectDefinition
    {
        public IfcSlabType RelatingType;
        /// <summary>
        /// Outline and Depth are not IfcSlab attributes in the IFC schema, which shapes a slab
        /// through its representation; here they are written as the slab's own fields.
        /// </summary>
        public List<IfcCartesianPoint> Outline;
        public double Depth;
        public IfcSlab(IfcObjectDefinition host, IfcSlabType type, Brep brep, double depth, bool orient, List<Plane> planes, IfcRepresentationItem.ConvertCurveOptions options, List<int> lDp) : base(host)
        {
            List<Point3d> pts = new List<Point3d>();
            Polyline edge;
            foreach (Curve curve in brep.DuplicateNakedEdgeCurves(true, false))
            {
                if (!curve.TryGetPolyline(out edge))
                    throw new ArgumentException("Slab outline is not a polyline.");
                pts.AddRange(edge.Take(edge.Count - 1));
            }
            Name = type.Name;
            RelatingType = type;
            Outline = pts.Select(p => new IfcCartesianPoint(mDatabase, p.X, p.Y, p.Z)).ToList();
            Depth = depth;
        }
    }
    public class IfcProfileDef : IfcEntity
    {
        public string ProfileName;
        /// <summary>
        /// IFC's IfcArbitraryClosedProfileDef holds OuterCurve as a curve entity; this stub keeps a
        /// list of points with Z set to zero, and ToJSON writes only their X and Y.
        /// </summary>
        public List<IfcCartesianPoint> OuterCurve;
        public IfcProfileDef(DatabaseIfc db, string name, List<Point3d> outline) : base(db)
        {
            ProfileName = name;
            OuterCurve = outline.Select(p => new IfcCartesianPoint(db, p.X, p.Y, 0)).ToList();
        }
        public string ToJSON()
        {
            return "{\"type\":\"IfcArbitraryClosedProfileDef\",\"ProfileName\":\"" + ProfileName.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\",\"OuterCurve\":["
                + string.Join(",", OuterCurve.Select(p => "[" + p.Coordinates[0].ToString("R", CultureInfo.InvariantCulture) + "," + p.Coordinates[1].ToString("R", CultureInfo.InvariantCulture) + "]")) + "]}";
        }
    }
}
