/*
 * End release goo for Grasshopper. Duplicate shares the wrapped release, while
 * DuplicateElemRelease wraps a copy made by the release's own Duplicate.
 */
using ZenviNia.Structure.Elements;

namespace ZenviNia.GH.Structure
{
    public class GH_ElemRelease : GH_GG_Goo<StructElementRelease>
    {
        public GH_ElemRelease() : base(new StructElementRelease()) { }
        public GH_ElemRelease(StructElementRelease v) : base(v) { }
        public override string TypeDescription { get { return "Structural Element End Release"; } }
        public override string TypeName { get { return "ElemRelease"; } }
        public GH_ElemRelease DuplicateElemRelease() { return new GH_ElemRelease(Value.Duplicate()); }
    }
}
