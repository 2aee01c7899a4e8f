/*
 * Wraps a StructLoadAggregate value in the GH_GG_Goo base and supplies only the type name and
 * description that Grasshopper shows for it.
 */
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.GH.Structure
{
    public class GH_LoadAggregate : GH_GG_Goo<StructLoadAggregate>
    {
        public GH_LoadAggregate() { }
        public GH_LoadAggregate(StructLoadAggregate v) : base(v) { }
        public override string TypeDescription { get { return "Structural Load Case or Combination"; } }
        public override string TypeName { get { return "LoadAggregate"; } }
    }
}
