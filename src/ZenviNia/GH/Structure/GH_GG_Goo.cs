using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Goo base: valid while it holds a value, shown as the value's text, taken from a bare value,
    /// duplicated as a shallow copy of the same class, and cast to its ID (integer) when the value
    /// is a model object.
    /// </summary>
    public abstract class GH_GG_Goo<T> : GH_Goo<T>
    {
        public GH_GG_Goo() { }
        public GH_GG_Goo(T value) : base(value) { }
        public override bool IsValid { get { return Value != null; } }
        public override string ToString() { return Value == null ? "" : Value.ToString(); }
        public override IGH_Goo Duplicate() { return (IGH_Goo)MemberwiseClone(); }
        public override bool CastFrom(object source)
        {
            if (!(source is T))
                return false;
            Value = (T)source;
            return true;
        }
        public override bool CastTo<Q>(ref Q target)
        {
            IStructObj o = (object)Value as IStructObj;
            if (o != null && typeof(Q).IsAssignableFrom(GH_TypeLib.t_gh_int))
            {
                target = (Q)(object)new GH_Integer(o.ID);
                return true;
            }
            if (o != null && typeof(Q).IsAssignableFrom(GH_TypeLib.t_int32))
            {
                target = (Q)(object)o.ID;
                return true;
            }
            return base.CastTo(ref target);
        }
    }
}
