using ZenviNia.Structure;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Goo of any model object; a duplicate keeps the subclass (lists, paths, vehicles).
    /// </summary>
    public class GH_StructObj : GH_GG_Goo<StructObj>
    {
        public GH_StructObj() { }
        public GH_StructObj(StructObj v) : base(v) { }
        public override string TypeDescription { get { return "Structural Object"; } }
        public override string TypeName { get { return "StrObj"; } }
    }
}
