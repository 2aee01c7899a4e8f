/*
 * Wraps a structural beam as Grasshopper geometric goo so it can travel through component wires,
 * be previewed, baked and cast to curves, breps, meshes, planes, GUIDs and integers. The beam's
 * mesh and centre line are copied lazily into cached fields the first time getMesh or getCentLine
 * is called. Those cached copies then serve bounding boxes and viewport drawing until ClearCaches
 * resets them. Casting reads the centre line from the cache but reads breps, meshes, planes and
 * IDs straight from the beam. Duplication and baking go through valroLixUtil.
 */
using System;
using Rhino.Geometry;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Graphs;
using System.Runtime.CompilerServices;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using Rhino.DocObjects;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Class representing beam goo
    /// </summary>
    class GH_Beam : GH_GeometricGoo<IStructBeam>, IGH_BakeAwareData, IGH_PreviewData
    {
        /// <summary>
        /// True once getGeom has run, even if it found nothing to cache, so a beam with no mesh or
        /// curve is not re-queried on every draw call until ClearCaches resets it.
        /// </summary>
        internal bool mInit;
        /// <summary>
        /// Cached copies of the beam's mesh and centre line; either may stay null when the beam has
        /// none.
        /// </summary>
        internal Mesh mMeshRep;
        internal Curve mCentLineRep;
        /// <summary>
        /// Extra outline curve that DrawViewportWires draws only when there is no mesh.
        /// </summary>
        internal Curve mProfile;

        /// <summary>
        /// Starts with empty caches; geometry is read from the beam on first use.
        /// </summary>
        internal GH_Beam(IStructBeam b) : base(b)
        {
        }

        public GH_Beam() : base()
        {
        }

        /// <summary>
        /// Builds an independent goo. The caches are not copied, so the new instance reads geometry
        /// from its own beam on first use.
        /// </summary>
        internal GH_Beam(GH_Beam beam)
        {
            // An invalid source (null Value) is not duplicated, and the new goo keeps the value
            // from the base default constructor.
            if (beam.IsValid)
                Value = valroLixUtil.duplicateBeam(beam.Value);
        }

        /// <summary>
        /// Fills both caches from the current beam. The mesh and curve are duplicated so that later
        /// changes to the beam's own objects do not alter the cached geometry.
        /// </summary>
        private void getGeom()
        {
            // The flag is set before reading, so a null Value still marks the cache as filled and
            // leaves both fields null.
            mInit = true;
            if (Value != null)
            {
                Mesh m = Value.MeshRep;
                if (m != null) mMeshRep = m.DuplicateMesh();
                Curve c = Value.Curve;
                if (c != null) mCentLineRep = c.DuplicateCurve();
            }
        }
        /// <summary>
        /// Returns the cached mesh, filling the cache on the first call; the result is null when
        /// the beam has no mesh.
        /// </summary>
        private Mesh getMesh()
        {
            if (!mInit)
                getGeom();
            return mMeshRep;
        }

        private Curve getCentLine()
        {
            if (!mInit)
                getGeom();
            return mCentLineRep;
        }

        #region internal GH_GeometricGoo<IStructBeam> methods

        /// <summary>
        /// Prefers the mesh and falls back to the centre line, then to an empty box when neither
        /// exists. Note that Boundingbox below checks them in the opposite order.
        /// </summary>
        public override BoundingBox GetBoundingBox(Transform xform)
        {
            Mesh m = getMesh();
            if (m!=null)
            {
                // Transform modifies geometry in place, so a copy is transformed to keep the
                // cached mesh untouched.
                m = m.DuplicateMesh();
                m.Transform(xform);
                return m.GetBoundingBox(false);
            }
            Curve c = getCentLine();
            if(c!=null)
            {
                c = c.DuplicateCurve();
                c.Transform(xform);
                return c.GetBoundingBox(false);
            }
            return BoundingBox.Empty;
        }

        public override IGH_GeometricGoo Morph(SpaceMorph xMorph)
        {
            return this;
        }

        /// <summary>
        /// Deep copy: the copy constructor duplicates the beam itself through valroLixUtil.
        /// </summary>
        public override IGH_GeometricGoo DuplicateGeometry()
        {
            return new GH_Beam(this);
        }

        public BoundingBox CalculateBoundingBox()
        {
            return Boundingbox;
        }

        public override IGH_GeometricGoo Transform(Transform xform)
        {
            return null;
        }
        public override bool LoadGeometry()
        {
            return false;
        }

        public override bool LoadGeometry(Rhino.RhinoDoc doc)
        {
            return false;
        }

        /// <summary>
        /// Uses the centre line first and the mesh only when there is no centre line. For a beam
        /// with both, this box covers just the line, while GetBoundingBox covers the mesh.
        /// </summary>
        public override BoundingBox Boundingbox
        {
            get
            {
                Curve c = null;
                c = getCentLine();
                if (c != null)
                {
                    return c.GetBoundingBox(false);
                }
                else
                {
                    Mesh m = getMesh();
                    if (m != null)
                        return m.GetBoundingBox(false);
                    else
                        return BoundingBox.Empty;
                }
   
            }
        }

        /// <summary>
        /// Clears the cached mesh and curve, which are read again from the beam on next use.
        /// </summary>
        public override void ClearCaches()
        {
            mInit = false;
            mMeshRep = null;
            mCentLineRep = null;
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
        /// <summary>
        /// Returns false for every source, so no value converts into a beam through this path.
        /// </summary>
        public override bool CastFrom(object source)
        {
            GH_Curve curve = new GH_Curve();
            GH_Convert.ToGHCurve(RuntimeHelpers.GetObjectValue(source), GH_Conversion.Both, ref curve);
            return false;
        }
        /// <summary>
        /// The checks run in order, and the first one that fits wins. IsAssignableFrom also matches
        /// base types, so a request for object is met by the first branch whose data exists: a beam
        /// with a centre line gives a GH_Curve, and one without gives a Brep if GetBrep returns
        /// one.
        /// </summary>
        public override bool CastTo<T>(ref T target)
        {
            if (typeof(T).IsAssignableFrom(GH_TypeLib.t_gh_curve))
            {
                Curve c = getCentLine();
                if (c != null)
                {
                    object o = new GH_Curve(c);
                    target = (T)o;
                    return true;
                }
            }
            if (typeof(T).IsAssignableFrom(GH_TypeLib.t_rc_curve))
            {
                Curve c = getCentLine();
                if (c != null)
                {
                    object o = c;
                    target = (T)(o);
                    return true;
                }
            }
            // The brep is built from the beam on every cast and is not cached.
            if (typeof(T).IsAssignableFrom(GH_TypeLib.t_rc_brep))
            {
                Brep b = Value.GetBrep(true);
                if (b != null)
                {
                    object o = b;
                    target = (T)(o);
                    return true;
                }
            }
            if (typeof(T).IsAssignableFrom(GH_TypeLib.t_gh_brep))
            {
                Brep b = Value.GetBrep(true);
                if (b != null)
                {
                    object o = new GH_Brep(b);
                    target = (T)(o);
                    return true;
                }
            }
            // A GUID is given only when the beam is a StructObj; otherwise the check falls through
            // to the ones below.
            if (typeof(T).IsAssignableFrom(GH_TypeLib.t_guid))
            {
                StructObj sobj = Value as StructObj;
                if (sobj != null)
                {
                    object o = sobj.Guid;
                    target = (T)(o);
                    return true;
                }
            }
            // The integer casts give the beam's ID.
            if (typeof(T).IsAssignableFrom(GH_TypeLib.t_gh_int))
            {
                object o = new GH_Integer(Value.ID);
                target = (T)o;
                return true;
            }
            if (typeof(T).IsAssignableFrom(GH_TypeLib.t_int32))
            {
                object o = Value.ID;
                target = (T)o;
                return true;
            }
            // The mesh casts read MeshRep from the beam directly, not from the cached copy.
            if (typeof(T).IsAssignableFrom(GH_TypeLib.t_gh_mesh))
            {
                object o = new GH_Mesh(Value.MeshRep);
                target = (T)(o);
                return true;
            }
            if (typeof(T).IsAssignableFrom(GH_TypeLib.t_rc_mesh))
            {
                object o = Value.MeshRep;
                target = (T)(o);
                return true;
            }
            // Only the origin is multiplied by mScaleToCAD, and the axes pass through unchanged.
            // With factor f, an origin of (1,2,0) becomes (f,2f,0).
            if (typeof(T).IsAssignableFrom(GH_TypeLib.t_gh_plane))
            {
                Plane p= Value.OrientationPlane();
                object o = new GH_Plane(new Plane(p.Origin * ZenviNia.GGRhino.GGRhino.mScaleToCAD, p.XAxis, p.YAxis));
                target = (T)o;
                return true;
            }
            if (typeof(T).IsAssignableFrom(GH_TypeLib.t_rc_plane))
            {
                Plane p = Value.OrientationPlane();
                object o = new Plane(p.Origin * ZenviNia.GGRhino.GGRhino.mScaleToCAD, p.XAxis, p.YAxis);
                target = (T)o;
                return true;
            }
            // No supported target type matched.
            target = default(T);
            return false;
        }
        #endregion
        #region internal GH_GeometricGoo<IStructBeam> methods
        public override IGH_Goo Duplicate()
        {
            return new GH_Beam(this);
        }

        /// <summary>
        /// A goo is valid exactly when it holds a beam; the copy constructor, Write, BakeGeometry
        /// and ToString all test this.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                return Value != null;
            }
        }
        public override string TypeDescription { get { return "Structural Beam"; } }
        public override string TypeName { get { return "Beam"; } }

        #endregion

        /// <summary>
        /// Stores the beam's text form under "Beam" in a "ReferenceData" chunk. It returns true
        /// even when the goo is invalid and writes nothing.
        /// </summary>
        public bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            if (this.IsValid)
            {
                GH_IO.Serialization.GH_IWriter chunk = writer.CreateChunk("ReferenceData");
                chunk.SetString("Beam", Value.ToString());
            }
            return true;
        }

        /// <summary>
        /// Baking is delegated to valroLixUtil.bakeElement, whose returned GUID is passed out. An
        /// invalid goo bakes nothing and gives Guid.Empty.
        /// </summary>
        public bool BakeGeometry(Rhino.RhinoDoc rhinoDoc, ObjectAttributes att, out Guid obj_guid)
        {
            if (IsValid)
            {
                obj_guid = valroLixUtil.bakeElement(rhinoDoc, Value);
                return true;
            }
            obj_guid = Guid.Empty;
            return false;
        }

        /// <summary>
        /// Same box as Boundingbox, so it prefers the centre line over the mesh.
        /// </summary>
        public BoundingBox ClippingBox
        {
            get
            {
                return Boundingbox;
            }
        }

        /// <summary>
        /// Shaded preview appears only when the beam has a mesh.
        /// </summary>
        void IGH_PreviewData.DrawViewportMeshes(GH_PreviewMeshArgs args)
        {
            Mesh m = getMesh();
            if (m != null)
                args.Pipeline.DrawMeshShaded(m, args.Material);
        }

        void IGH_PreviewData.DrawViewportWires(GH_PreviewWireArgs args)
        {
           Mesh m = getMesh();
            if (m != null)
            {
                // The early return means the centre line and mProfile are drawn only for beams
                // without a mesh.
                args.Pipeline.DrawMeshWires(m, args.Color, args.Thickness);
                return;
            }
            Curve c = getCentLine();
            if (c != null)
                args.Pipeline.DrawCurve(c, args.Color, args.Thickness);
            if(mProfile!=null)
                args.Pipeline.DrawCurve(mProfile, args.Color, args.Thickness);
        }

        /// <summary>
        /// Uses the beam's own text, or "Invalid Beam" when no beam is held.
        /// </summary>
        public override string ToString()
        {
            if (IsValid)
                return Value.ToString();
            return "Invalid Beam";
        }
    }
}
