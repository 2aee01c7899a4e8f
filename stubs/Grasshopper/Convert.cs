// Stand-in for Grasshopper.Kernel.GH_Convert, GH_Conversion and GH_TypeLib (Grasshopper): conversions between
// plain values, Rhino geometry and goo, as the goo casts and the parameters' data collection use them.
using System;
using System.Drawing;
using System.Globalization;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;

namespace Grasshopper.Kernel
{
  public enum GH_Conversion { Primary = 1, Secondary = 2, Both = 3 }

  /// <summary>
  /// This stub holds only a few type handles, while Grasshopper's GH_TypeLib holds many more, such
  /// as those for doubles and strings.
  /// </summary>
  public static class GH_TypeLib
  {
    public static readonly Type t_int32 = typeof(int);
    public static readonly Type t_guid = typeof(Guid);
    public static readonly Type t_gh_int = typeof(GH_Integer);
    public static readonly Type t_gh_curve = typeof(GH_Curve);
    public static readonly Type t_rc_curve = typeof(Curve);
    public static readonly Type t_gh_brep = typeof(GH_Brep);
    public static readonly Type t_rc_brep = typeof(Brep);
    public static readonly Type t_gh_mesh = typeof(GH_Mesh);
    public static readonly Type t_rc_mesh = typeof(Mesh);
    public static readonly Type t_gh_plane = typeof(GH_Plane);
    public static readonly Type t_rc_plane = typeof(Plane);
  }

  public static class GH_Convert
  {
    public static bool ToPoint3d(object data, ref Point3d rc, GH_Conversion conversion_level) { return To(data, ref rc, conversion_level); }
    public static bool ToPoint3d_Primary(object data, ref Point3d rc) { return To(data, ref rc, GH_Conversion.Primary); }
    public static bool ToPoint3d_Secondary(object data, ref Point3d rc) { return To(data, ref rc, GH_Conversion.Secondary); }
    public static bool ToVector3d(object data, ref Vector3d rc, GH_Conversion conversion_level) { return To(data, ref rc, conversion_level); }
    public static bool ToCurve(object data, ref Curve rc, GH_Conversion conversion_level) { return To(data, ref rc, conversion_level); }
    public static bool ToBrep(object data, ref Brep rc, GH_Conversion conversion_level) { return To(data, ref rc, conversion_level); }
    public static bool ToSurface(object data, ref Surface rc, GH_Conversion conversion_level) { return To(data, ref rc, conversion_level); }
    public static bool ToInt32(object data, out int rc, GH_Conversion conversion_level) { rc = 0; return To(data, ref rc, conversion_level); }
    public static bool ToGHCurve(object data, GH_Conversion conversion_level, ref GH_Curve rc)
    {
      Curve c = null;
      if (!To(data, ref c, conversion_level)) return false;
      rc = new GH_Curve(c);
      return true;
    }

    /// <summary>Wraps a plain value or Rhino object into the goo Grasshopper uses for it; goo pass through.</summary>
    public static IGH_Goo ToGoo(object data)
    {
      if (data == null || data is IGH_Goo) return (IGH_Goo)data;
      if (data is double || data is float || data is decimal) return new GH_Number(System.Convert.ToDouble(data));
      if (data is int || data is short || data is long || data is byte) return new GH_Integer(System.Convert.ToInt32(data));
      if (data is bool) return new GH_Boolean((bool)data);
      if (data is string) return new GH_String((string)data);
      if (data is Point3d) return new GH_Point((Point3d)data);
      if (data is Vector3d) return new GH_Vector((Vector3d)data);
      if (data is Plane) return new GH_Plane((Plane)data);
      if (data is Color) return new GH_Colour((Color)data);
      if (data is Curve) return new GH_Curve((Curve)data);
      if (data is Mesh) return new GH_Mesh((Mesh)data);
      if (data is Brep) return new GH_Brep((Brep)data);
      if (data is Surface) return new GH_Surface((Surface)data);
      if (data is Line) return new GH_Curve(new LineCurve((Line)data));
      return new GH_ObjectWrapper(data);
    }

    private static bool To<V>(object data, ref V target, GH_Conversion level)
    {
      object raw = data is IGH_Goo ? ((IGH_Goo)data).ScriptVariable() : data;
      if ((level & GH_Conversion.Primary) != 0 && raw is V) { target = (V)raw; return true; }
      if ((level & GH_Conversion.Secondary) == 0 || raw is V) return false;
      return Cast(data, ref target);
    }

    internal static bool Cast<V>(object source, ref V target)
    {
      object r;
      if (!TryConvert(source, typeof(V), out r)) return false;
      target = (V)r;
      return true;
    }

    /// <summary>
    /// Converts source into an instance of type dst: goo are first asked to cast themselves (CastTo), target goo
    /// to take the source (CastFrom); plain values convert between numbers, text, booleans, points, vectors, ...
    /// </summary>
    internal static bool TryConvert(object source, Type dst, out object result)
    {
      result = null;
      if (source == null) return false;
      if (dst.IsInstanceOfType(source)) { result = source; return true; }
      if (typeof(IGH_Goo).IsAssignableFrom(dst))
      {
        if (dst.IsAbstract || dst.IsInterface)
        {
          result = ToGoo(source);
          if (dst.IsInstanceOfType(result)) return true;
          if (!(source is IGH_Goo)) return false;
          result = ToGoo(((IGH_Goo)source).ScriptVariable());
          return dst.IsInstanceOfType(result);
        }
        if (dst.GetConstructor(Type.EmptyTypes) == null) return false;
        IGH_Goo goo = (IGH_Goo)Activator.CreateInstance(dst);
        if (source is IGH_Goo && GooCastTo((IGH_Goo)source, dst, out result)) return true;
        if (goo.CastFrom(source)) { result = goo; return true; }
        if (source is IGH_Goo && !(source is GH_ObjectWrapper) && ((IGH_Goo)source).ScriptVariable() != null && goo.CastFrom(((IGH_Goo)source).ScriptVariable())) { result = goo; return true; }
        return false;
      }
      if (source is IGH_Goo)
      {
        IGH_Goo goo = (IGH_Goo)source;
        if (GooCastTo(goo, dst, out result)) return true;
        object raw = goo.ScriptVariable();
        if (dst == typeof(string)) { result = goo.ToString(); return true; }
        if (raw == null || raw is IGH_Goo) return false;
        return TryConvert(raw, dst, out result);
      }
      result = ConvertPlain(source, dst);
      return result != null;
    }

    private static bool GooCastTo(IGH_Goo goo, Type dst, out object result)
    {
      object[] args = { null };
      bool ok = (bool)typeof(IGH_Goo).GetMethod("CastTo").MakeGenericMethod(dst).Invoke(goo, args);
      result = args[0];
      return ok && result != null;
    }

    private static object ConvertPlain(object s, Type dst)
    {
      CultureInfo inv = CultureInfo.InvariantCulture;
      string text = s as string;
      bool numeric = s is double || s is float || s is decimal || s is int || s is long || s is short || s is byte || s is bool;
      double d;
      if (dst == typeof(string)) return System.Convert.ToString(s, inv);
      if (dst == typeof(double))
      {
        if (numeric) return System.Convert.ToDouble(s, inv);
        if (text != null && ParseDouble(text, out d)) return d;
      }
      else if (dst == typeof(int))
      {
        if (s.GetType().IsEnum) return System.Convert.ToInt32(s);
        if (numeric) return (int)Math.Round(System.Convert.ToDouble(s, inv));
        if (text != null && ParseDouble(text, out d)) return (int)Math.Round(d);
      }
      else if (dst == typeof(bool))
      {
        if (numeric) return System.Convert.ToDouble(s, inv) != 0.0;
        if (text != null)
        {
          string t = text.Trim().ToLowerInvariant();
          if (t == "true" || t == "yes" || t == "y") return true;
          if (t == "false" || t == "no" || t == "n") return false;
          if (ParseDouble(t, out d)) return d != 0.0;
        }
      }
      else if (dst.IsEnum)
      {
        if (numeric) return Enum.ToObject(dst, System.Convert.ToInt32(s));
        if (text != null) { try { return Enum.Parse(dst, text.Trim(), true); } catch (ArgumentException) { } }
      }
      else if (dst == typeof(Guid))
      {
        Guid g;
        if (text != null && Guid.TryParse(text, out g)) return g;
      }
      else if (dst == typeof(Color))
      {
        if (s is int) return Color.FromArgb((int)s);
        if (text != null) { Color c = Color.FromName(text.Trim()); if (c.IsKnownColor) return c; }
      }
      else if (dst == typeof(Point3d))
      {
        if (s is Vector3d) { Vector3d v = (Vector3d)s; return new Point3d(v.X, v.Y, v.Z); }
        if (s is Plane) return ((Plane)s).Origin;
        double[] xyz = text == null ? null : ParseTriple(text);
        if (xyz != null) return new Point3d(xyz[0], xyz[1], xyz[2]);
      }
      else if (dst == typeof(Vector3d))
      {
        if (s is Point3d) { Point3d p = (Point3d)s; return new Vector3d(p.X, p.Y, p.Z); }
        double[] xyz = text == null ? null : ParseTriple(text);
        if (xyz != null) return new Vector3d(xyz[0], xyz[1], xyz[2]);
      }
      else if (dst == typeof(Plane))
      {
        if (s is Point3d) { Plane pl = Plane.WorldXY; pl.Origin = (Point3d)s; return pl; }
      }
      else if (dst == typeof(Curve))
      {
        if (s is Line) return new LineCurve((Line)s);
      }
      else if (dst == typeof(Surface))
      {
        Brep b = s as Brep;
        if (b != null && b.Faces.Count == 1) return b.Faces[0];
      }
      return null;
    }

    private static bool ParseDouble(string text, out double d)
    {
      return double.TryParse(text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out d)
        || double.TryParse(text.Trim(), NumberStyles.Float, CultureInfo.CurrentCulture, out d);
    }

    private static double[] ParseTriple(string text)
    {
      string[] parts = text.Trim().Trim('{', '}', '(', ')', '[', ']').Split(',');
      if (parts.Length != 3) return null;
      double[] r = new double[3];
      for (int i = 0; i < 3; i++) if (!ParseDouble(parts[i], out r[i])) return null;
      return r;
    }
  }
}
