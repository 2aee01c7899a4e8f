/*
 * Wraps a building storey as geometric goo represented only by its plane. The plane is read once
 * in the constructor into mCentLine. Previews draw that plane, and casts hand it out as GH_Plane
 * or Plane. Bounding and clipping boxes are always empty, and Transform and Morph hand back this
 * same goo. Baking reads the plane from the storey again and adds a planar surface to the Rhino
 * document.
 */
using System;
using Rhino.Geometry;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.DocObjects;
using ZenviNia.Structure;

namespace ZenviNia.GH.Structure
{
    class GH_Storey : GH_GeometricGoo<BuildingStory>, IGH_BakeAwareData, IGH_PreviewData
    {
        /// <summary>
        /// Copy of the storey plane taken at construction; it does not follow later changes to the
        /// storey.
        /// </summary>
        internal Plane mCentLine;

        /// <summary>
        /// The parameterless constructor creates a new storey but does not fill mCentLine; only the
        /// BuildingStory constructor reads the plane.
        /// </summary>
        internal GH_Storey() : base() { Value = new BuildingStory(); }

        internal GH_Storey(BuildingStory storey) : base(storey)
        {
            // A null storey leaves mCentLine unset and the goo invalid.
            if (storey != null)
            {
                Plane p = Value.getPlane();
                mCentLine = new Plane(p);
            }
        }

        #region internal GH_GeometricGoo<BuildingStory> methods
        public override BoundingBox GetBoundingBox(Transform xform)
        {
            return BoundingBox.Empty;
        }
        public override IGH_GeometricGoo Morph(SpaceMorph xMorph)
        {
            return this;
        }
        /// <summary>
        /// Builds a new goo around the same storey, so its plane is read from the storey again.
        /// </summary>
        public override IGH_GeometricGoo DuplicateGeometry()
        {
            return new GH_Storey(Value);
        }
        public BoundingBox CalculateBoundingBox()
        {
            return Boundingbox;
        }
        public override IGH_GeometricGoo Transform(Transform xform)
        {
            return this;
        }
        public override bool LoadGeometry()
        {
            return false;
        }
        public override bool LoadGeometry(Rhino.RhinoDoc doc)
        {
            return false;
        }
        public override BoundingBox Boundingbox
        {
            get
            {
                return BoundingBox.Empty;
            }
        }
        /// <summary>
        /// Not referenced geometry; nothing to clear.
        /// </summary>
        public override void ClearCaches()
        {
        }
        public override bool IsGeometryLoaded
        {
            get { return true; }
        }
        public override bool IsReferencedGeometry
        {
            get { return false; }
        }
        public override Guid ReferenceID
        {
            get
            {
                return Guid.Empty;
            }
            set { }
        }
        public override bool CastFrom(object source)
        {
            return false;
        }
        public override bool CastTo<T>(ref T target)
        {
            // Plane is a struct, so the cast hands out a copy of mCentLine, and changing it does
            // not affect the goo.
            if (typeof(T).IsAssignableFrom(GH_TypeLib.t_gh_plane))
            {
                object o = new GH_Plane(mCentLine);
                target = (T)o;
                return true;
            }
            if (typeof(T).IsAssignableFrom(GH_TypeLib.t_rc_plane))
            {
                object o = mCentLine;
                target = (T)o;
                return true;
            }
            target = default(T);
            return false;
        }

        #endregion
        #region internal GH_GeometricGoo<BuildingStory> methods

        public override IGH_Goo Duplicate()
        {
            return new GH_Storey(Value);
        }
        public override bool IsValid
        {
            get
            {
                return Value != null;
            }
        }
        public override string TypeDescription { get { return "Story"; } }
        public override string TypeName { get { return "Story"; } }

        #endregion

        /// <summary>
        /// Bakes a surface on the storey's current plane, not on the cached mCentLine.
        /// </summary>
        public bool BakeGeometry(Rhino.RhinoDoc doc, ObjectAttributes att, out Guid obj_guid)
        {
            if (IsValid)
            {
                Plane p = Value.getPlane();
                // Both intervals run from 0 to 500, so the plane origin becomes one corner of the
                // surface. The surface extends 500 units along the plane's X and Y axes; it is not
                // centred on the origin.
                PlaneSurface ps = new PlaneSurface(p, new Interval(0, 500), new Interval(0, 500));
                obj_guid = doc.Objects.Add(ps, att);
                return true;
            }
            obj_guid = Guid.Empty;
            // An invalid storey bakes nothing and gives Guid.Empty.
            return false;
        }

        public BoundingBox ClippingBox
        {
            get
            {
                return Boundingbox;
            }
        }
        /// <summary>
        /// Both the mesh and the wire preview draw the same cached plane.
        /// </summary>
        void IGH_PreviewData.DrawViewportMeshes(GH_PreviewMeshArgs args)
        {
            GH_Plane.DrawPlane(args.Pipeline, mCentLine);
        }
        void IGH_PreviewData.DrawViewportWires(GH_PreviewWireArgs args)
        {
            GH_Plane.DrawPlane(args.Pipeline, mCentLine);
        }
        public override string ToString()
        {
            if (IsValid)
                return Value.ToString();
            return "Invalid Storey";
        }
    }
}
