/*
 * Wraps an enum value as Grasshopper goo that is always valid and that prints and names itself
 * after the enum. Casting out gives a GH_Integer or an int; casting in takes a GH_Integer, an int,
 * or text parsed case-insensitively as a member name or number.
 */
using System;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH
{
    /// <summary>
    /// Enum goo: casts to and from its integer, and from its name.
    /// </summary>
    public class GH_SSIEnum<T> : GH_Goo<T> where T : struct
    {
        public GH_SSIEnum(T v) : base(v) { }
        public override bool IsValid { get { return true; } }
        public override string ToString() { return Value.ToString(); }
        public override IGH_Goo Duplicate() { return (IGH_Goo)MemberwiseClone(); }
        public override string TypeDescription { get { return typeof(T).Name; } }
        public override string TypeName { get { return typeof(T).Name; } }
        public override bool CastTo<Q>(ref Q target)
        {
            // GH_Integer is tried first, so a target of object or IGH_Goo receives a GH_Integer
            // rather than an int.
            if (typeof(Q).IsAssignableFrom(GH_TypeLib.t_gh_int))
            {
                target = (Q)(object)new GH_Integer(Convert.ToInt32(Value));
                return true;
            }
            if (typeof(Q).IsAssignableFrom(GH_TypeLib.t_int32))
            {
                target = (Q)(object)Convert.ToInt32(Value);
                return true;
            }
            return false;
        }
        public override bool CastFrom(object source)
        {
            GH_Integer gi = source as GH_Integer;
            if (gi != null || source is int)
            {
                // Enum.ToObject takes any integer, so 99 casts even when no member has that value.
                Value = (T)Enum.ToObject(typeof(T), gi != null ? gi.Value : (int)source);
                return true;
            }
            T v;
            if (source != null && Enum.TryParse(source.ToString(), true, out v))
            {
                Value = v;
                return true;
            }
            return false;
        }
    }
}
