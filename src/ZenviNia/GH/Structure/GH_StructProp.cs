using ZenviNia.Structure.Props;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Base of the area property goo.
    /// </summary>
    public abstract class GH_StructProp : GH_GG_Goo<Struct2DProp>
    {
        public GH_StructProp() { }
        public GH_StructProp(Struct2DProp v) : base(v) { }
    }
}
