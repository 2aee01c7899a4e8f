/*
 * Wraps a structural node so that Grasshopper treats it as geometry. Its bounding box is the
 * single node point after a transform, and a cast gives that point as a Point3d or a GH_Point
 * before falling back to the base cast.
 */
using System;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using ZenviNia.Structure;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Node goo; besides its ID it casts to its position in CAD units. Geometric, so node
    /// parameters of geometry type take it.
    /// </summary>
    public class GH_Node : GH_GG_Goo<IStructNode>, IGH_GeometricGoo
    {
        public GH_Node() { }
        public GH_Node(IStructNode v) : base(v) { }
        public override string TypeDescription { get { return "Structural Node"; } }
        public override string TypeName { get { return "Node"; } }
        public BoundingBox Boundingbox { get { return GetBoundingBox(Rhino.Geometry.Transform.Identity); } }
        /// <summary>
        /// With no value the box is empty; otherwise it is a box of zero size at xform times the
        /// point, so the identity transform gives the point itself.
        /// </summary>
        public BoundingBox GetBoundingBox(Transform xform) { return Value == null ? BoundingBox.Empty : new BoundingBox(new[] { xform * Value.Point }); }
        public Guid ReferenceID { get; set; }
        public bool IsReferencedGeometry { get { return false; } }
        public bool IsGeometryLoaded { get { return Value != null; } }
        public IGH_GeometricGoo DuplicateGeometry() { return new GH_Node(Value); }
        public IGH_GeometricGoo Transform(Transform xform) { return null; }
        public IGH_GeometricGoo Morph(SpaceMorph xmorph) { return this; }
        public void ClearCaches() { }
        public bool LoadGeometry() { return false; }
        public bool LoadGeometry(Rhino.RhinoDoc doc) { return false; }
        /// <summary>
        /// Point3d is tested first, so a target of type object receives the raw Point3d and not a
        /// GH_Point. Both branches need a value; with none, the base cast decides.
        /// </summary>
        public override bool CastTo<Q>(ref Q target)
        {
            if (Value != null && typeof(Q).IsAssignableFrom(typeof(Point3d)))
            {
                target = (Q)(object)Value.Point;
                return true;
            }
            if (Value != null && typeof(Q).IsAssignableFrom(typeof(GH_Point)))
            {
                target = (Q)(object)new GH_Point(Value.Point);
                return true;
            }
            return base.CastTo(ref target);
        }
    }
}
