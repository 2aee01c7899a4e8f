using Grasshopper.Kernel.Types;
using ZenviNia.Structure;

namespace ZenviNia.GH.Structure
{
    public class GH_NodeSupport : GH_GG_Goo<StructNodeSupport>
    {
        public GH_NodeSupport() : base(new StructNodeSupport()) { }
        public GH_NodeSupport(StructNodeSupport v) : base(v) { }
        public override IGH_Goo Duplicate() { return new GH_NodeSupport(Value); }
        public override string TypeDescription { get { return "Structural Node Support"; } }
        public override string TypeName { get { return "NodeSupport"; } }
    }
}
