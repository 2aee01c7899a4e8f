// Stand-in for Grasshopper.Kernel.Types (Grasshopper): the goo wrappers that carry data between parameters.
// Casts go through Grasshopper.Kernel.GH_Convert, which converts between the plain values the goo hold.
using System;
using System.Drawing;
using GH_IO;
using GH_IO.Serialization;
using Rhino;
using Rhino.Geometry;

namespace GH_IO
{
  public interface GH_ISerializable
  {
    bool Write(GH_IWriter writer);
    bool Read(GH_IReader reader);
  }
}

namespace Grasshopper.Kernel.Types
{
  public interface IGH_Goo : GH_ISerializable
  {
    bool IsValid { get; }
    string IsValidWhyNot { get; }
    string TypeName { get; }
    string TypeDescription { get; }
    IGH_Goo Duplicate();
    bool CastFrom(object source);
    bool CastTo<T>(out T target);
    object ScriptVariable();
    string ToString();
  }

  public interface IGH_GeometricGoo : IGH_Goo
  {
    BoundingBox Boundingbox { get; }
    Guid ReferenceID { get; set; }
    bool IsReferencedGeometry { get; }
    bool IsGeometryLoaded { get; }
    BoundingBox GetBoundingBox(Transform xform);
    IGH_GeometricGoo DuplicateGeometry();
    IGH_GeometricGoo Transform(Transform xform);
    IGH_GeometricGoo Morph(SpaceMorph xmorph);
    void ClearCaches();
    bool LoadGeometry();
    bool LoadGeometry(RhinoDoc doc);
  }

  public abstract class GH_Goo<T> : IGH_Goo
  {
    protected T m_value;
    protected GH_Goo() { }
    protected GH_Goo(T internal_data) { m_value = internal_data; }
    protected GH_Goo(GH_Goo<T> other) { m_value = other.m_value; }
    public virtual T Value { get { return m_value; } set { m_value = value; } }
    public virtual bool IsValid { get { return m_value != null; } }
    public virtual string IsValidWhyNot { get { return IsValid ? string.Empty : "Invalid " + TypeName; } }
    public abstract string TypeName { get; }
    public abstract string TypeDescription { get; }
    public abstract IGH_Goo Duplicate();
    public override string ToString() { return m_value == null ? "Null " + TypeName : m_value.ToString(); }
    public virtual bool CastFrom(object source) { return false; }
    public virtual bool CastTo<Q>(ref Q target)
    {
      if (m_value is Q) { target = (Q)(object)m_value; return true; }
      return false;
    }
    bool IGH_Goo.CastTo<Q>(out Q target) { target = default(Q); return CastTo(ref target); }
    public virtual object ScriptVariable() { return m_value; }
    /// <summary>
    /// Writes and reads nothing in this stub, and none of the goo types here override these
    /// methods, so values are lost in a GH_IO round trip; Grasshopper's built-in goo store their
    /// values.
    /// </summary>
    public virtual bool Write(GH_IWriter writer) { return true; }
    public virtual bool Read(GH_IReader reader) { return true; }
  }

  public abstract class GH_GeometricGoo<T> : GH_Goo<T>, IGH_GeometricGoo
  {
    protected GH_GeometricGoo() { }
    protected GH_GeometricGoo(T internal_data) : base(internal_data) { }
    public abstract BoundingBox Boundingbox { get; }
    public abstract BoundingBox GetBoundingBox(Transform xform);
    public abstract IGH_GeometricGoo DuplicateGeometry();
    public abstract IGH_GeometricGoo Transform(Transform xform);
    public abstract IGH_GeometricGoo Morph(SpaceMorph xmorph);
    public virtual Guid ReferenceID { get; set; }
    public virtual bool IsReferencedGeometry { get { return ReferenceID != Guid.Empty; } }
    public virtual bool IsGeometryLoaded { get { return m_value != null; } }
    public virtual void ClearCaches() { }
    public virtual bool LoadGeometry() { return LoadGeometry(RhinoDoc.ActiveDoc); }
    /// <summary>
    /// Only reports whether a value is already held and never fetches the object named by
    /// ReferenceID from the document; Grasshopper's curve, mesh and brep goo load referenced Rhino
    /// objects this way.
    /// </summary>
    public virtual bool LoadGeometry(RhinoDoc doc) { return IsGeometryLoaded; }
    public override IGH_Goo Duplicate() { return DuplicateGeometry(); }
  }

  public class GH_Number : GH_Goo<double>
  {
    public GH_Number() { }
    public GH_Number(double number) : base(number) { }
    public override bool IsValid { get { return !double.IsNaN(m_value) && !double.IsInfinity(m_value); } }
    public override string TypeName { get { return "Number"; } }
    public override string TypeDescription { get { return "A double precision floating point number"; } }
    public override IGH_Goo Duplicate() { return new GH_Number(m_value); }
    public override string ToString() { return m_value.ToString(System.Globalization.CultureInfo.InvariantCulture); }
    public override bool CastFrom(object source) { return GH_Convert.Cast(source, ref m_value); }
    public override bool CastTo<Q>(ref Q target) { return GH_Convert.Cast(m_value, ref target); }
  }

  public class GH_Integer : GH_Goo<int>
  {
    public GH_Integer() { }
    public GH_Integer(int number) : base(number) { }
    public override bool IsValid { get { return true; } }
    public override string TypeName { get { return "Integer"; } }
    public override string TypeDescription { get { return "A 32-bit signed integer"; } }
    public override IGH_Goo Duplicate() { return new GH_Integer(m_value); }
    public override bool CastFrom(object source) { return GH_Convert.Cast(source, ref m_value); }
    public override bool CastTo<Q>(ref Q target) { return GH_Convert.Cast(m_value, ref target); }
  }

  public class GH_String : GH_Goo<string>
  {
    public GH_String() { m_value = string.Empty; }
    public GH_String(string text) : base(text) { }
    public override string TypeName { get { return "Text"; } }
    public override string TypeDescription { get { return "A textual string"; } }
    public override IGH_Goo Duplicate() { return new GH_String(m_value); }
    public override bool CastFrom(object source) { return GH_Convert.Cast(source, ref m_value); }
    public override bool CastTo<Q>(ref Q target) { return GH_Convert.Cast(m_value, ref target); }
  }

  public class GH_Boolean : GH_Goo<bool>
  {
    public GH_Boolean() { }
    public GH_Boolean(bool value) : base(value) { }
    public override bool IsValid { get { return true; } }
    public override string TypeName { get { return "Boolean"; } }
    public override string TypeDescription { get { return "A boolean value (True or False)"; } }
    public override IGH_Goo Duplicate() { return new GH_Boolean(m_value); }
    public override bool CastFrom(object source) { return GH_Convert.Cast(source, ref m_value); }
    public override bool CastTo<Q>(ref Q target) { return GH_Convert.Cast(m_value, ref target); }
  }

  public class GH_Vector : GH_Goo<Vector3d>
  {
    public GH_Vector() { }
    public GH_Vector(Vector3d vector) : base(vector) { }
    public override bool IsValid { get { return m_value.IsValid; } }
    public override string TypeName { get { return "Vector"; } }
    public override string TypeDescription { get { return "A 3D vector"; } }
    public override IGH_Goo Duplicate() { return new GH_Vector(m_value); }
    public override bool CastFrom(object source) { return GH_Convert.Cast(source, ref m_value); }
    public override bool CastTo<Q>(ref Q target) { return GH_Convert.Cast(m_value, ref target); }
  }

  public class GH_Colour : GH_Goo<Color>
  {
    public GH_Colour() { }
    public GH_Colour(Color colour) : base(colour) { }
    public override bool IsValid { get { return true; } }
    public override string TypeName { get { return "Colour"; } }
    public override string TypeDescription { get { return "An ARGB colour"; } }
    public override IGH_Goo Duplicate() { return new GH_Colour(m_value); }
    public override bool CastFrom(object source) { return GH_Convert.Cast(source, ref m_value); }
    public override bool CastTo<Q>(ref Q target) { return GH_Convert.Cast(m_value, ref target); }
  }

  /// <summary>Wraps any object that has no goo of its own.</summary>
  public class GH_ObjectWrapper : GH_Goo<object>
  {
    public GH_ObjectWrapper() { }
    public GH_ObjectWrapper(object data) : base(data) { }
    public override string TypeName { get { return m_value == null ? "Null" : m_value.GetType().Name; } }
    public override string TypeDescription { get { return "Wrapped " + TypeName; } }
    public override IGH_Goo Duplicate() { return new GH_ObjectWrapper(m_value); }
    public override bool CastFrom(object source) { m_value = source is IGH_Goo ? ((IGH_Goo)source).ScriptVariable() : source; return true; }
    public override bool CastTo<Q>(ref Q target) { return GH_Convert.Cast(m_value, ref target); }
  }

  public class GH_Point : GH_GeometricGoo<Point3d>
  {
    public GH_Point() { }
    public GH_Point(Point3d point) : base(point) { }
    public override bool IsValid { get { return m_value.IsValid; } }
    public override string TypeName { get { return "Point"; } }
    public override string TypeDescription { get { return "A 3D point"; } }
    public override BoundingBox Boundingbox { get { return new BoundingBox(m_value, m_value); } }
    public override BoundingBox GetBoundingBox(Transform xform) { Point3d p = xform * m_value; return new BoundingBox(p, p); }
    public override IGH_GeometricGoo DuplicateGeometry() { return new GH_Point(m_value); }
    public override IGH_GeometricGoo Transform(Transform xform) { return new GH_Point(xform * m_value); }
    public override IGH_GeometricGoo Morph(SpaceMorph xmorph) { return new GH_Point(xmorph.MorphPoint(m_value)); }
    public override bool CastFrom(object source) { return GH_Convert.Cast(source, ref m_value); }
    public override bool CastTo<Q>(ref Q target) { return GH_Convert.Cast(m_value, ref target); }
  }

  public class GH_Plane : GH_GeometricGoo<Plane>
  {
    public GH_Plane() { m_value = Plane.WorldXY; }
    public GH_Plane(Plane plane) : base(plane) { }
    public override bool IsValid { get { return m_value.IsValid; } }
    public override string TypeName { get { return "Plane"; } }
    public override string TypeDescription { get { return "A 3D plane"; } }
    public override BoundingBox Boundingbox { get { return new BoundingBox(m_value.Origin, m_value.Origin); } }
    public override BoundingBox GetBoundingBox(Transform xform) { Point3d p = xform * m_value.Origin; return new BoundingBox(p, p); }
    public override IGH_GeometricGoo DuplicateGeometry() { return new GH_Plane(m_value); }
    public override IGH_GeometricGoo Transform(Transform xform) { Plane p = m_value; p.Transform(xform); return new GH_Plane(p); }
    public override IGH_GeometricGoo Morph(SpaceMorph xmorph) { Plane p = m_value; p.Origin = xmorph.MorphPoint(p.Origin); return new GH_Plane(p); }
    public override bool CastFrom(object source) { return GH_Convert.Cast(source, ref m_value); }
    public override bool CastTo<Q>(ref Q target) { return GH_Convert.Cast(m_value, ref target); }
    /// <summary>Preview of a plane; the stand-in has no viewport, so nothing is drawn.</summary>
    public static void DrawPlane(Rhino.Display.DisplayPipeline pipeline, Plane plane) { }
  }

  /// <summary>Shared body of the goo that wrap Rhino geometry (curves, meshes, breps, surfaces).</summary>
  public abstract class GH_RhinoGeometryGoo<T> : GH_GeometricGoo<T> where T : GeometryBase
  {
    protected GH_RhinoGeometryGoo() { }
    protected GH_RhinoGeometryGoo(T geometry) : base(geometry) { }
    protected abstract GH_RhinoGeometryGoo<T> Wrap(T geometry);
    public override bool IsValid { get { return m_value != null && m_value.IsValid; } }
    public override string TypeDescription { get { return "Contains a collection of " + TypeName.ToLowerInvariant() + "s"; } }
    public override BoundingBox Boundingbox { get { return m_value == null ? BoundingBox.Empty : m_value.GetBoundingBox(true); } }
    public override BoundingBox GetBoundingBox(Transform xform)
    {
      if (m_value == null) return BoundingBox.Empty;
      GeometryBase g = m_value.Duplicate();
      g.Transform(xform);
      return g.GetBoundingBox(true);
    }
    public override IGH_GeometricGoo DuplicateGeometry() { return Wrap(m_value == null ? null : (T)m_value.Duplicate()); }
    public override IGH_GeometricGoo Transform(Transform xform)
    {
      if (m_value == null) return null;
      T g = (T)m_value.Duplicate();
      g.Transform(xform);
      return Wrap(g);
    }
    public override IGH_GeometricGoo Morph(SpaceMorph xmorph)
    {
      if (m_value == null) return null;
      T g = (T)m_value.Duplicate();
      xmorph.Morph(g);
      return Wrap(g);
    }
    public override bool CastFrom(object source) { return GH_Convert.Cast(source, ref m_value); }
    public override bool CastTo<Q>(ref Q target) { return GH_Convert.Cast(m_value, ref target); }
  }

  public class GH_Curve : GH_RhinoGeometryGoo<Curve>
  {
    public GH_Curve() { }
    public GH_Curve(Curve curve) : base(curve) { }
    protected override GH_RhinoGeometryGoo<Curve> Wrap(Curve g) { return new GH_Curve(g); }
    public override string TypeName { get { return "Curve"; } }
  }

  public class GH_Mesh : GH_RhinoGeometryGoo<Mesh>
  {
    public GH_Mesh() { }
    public GH_Mesh(Mesh mesh) : base(mesh) { }
    protected override GH_RhinoGeometryGoo<Mesh> Wrap(Mesh g) { return new GH_Mesh(g); }
    public override string TypeName { get { return "Mesh"; } }
  }

  public class GH_Brep : GH_RhinoGeometryGoo<Brep>
  {
    public GH_Brep() { }
    public GH_Brep(Brep brep) : base(brep) { }
    protected override GH_RhinoGeometryGoo<Brep> Wrap(Brep g) { return new GH_Brep(g); }
    public override string TypeName { get { return "Brep"; } }
  }

  public class GH_Surface : GH_RhinoGeometryGoo<Surface>
  {
    public GH_Surface() { }
    public GH_Surface(Surface surface) : base(surface) { }
    protected override GH_RhinoGeometryGoo<Surface> Wrap(Surface g) { return new GH_Surface(g); }
    public override string TypeName { get { return "Surface"; } }
  }
}
