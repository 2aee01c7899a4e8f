/*
 * Wraps a StructNodeSupport as goo; the parameterless constructor passes a new StructNodeSupport,
 * so even a default goo holds a support object.
 */
using ZenviNia.Structure;

namespace ZenviNia.GH.Structure
{
    public class GH_NodeSupport : GH_GG_Goo<StructNodeSupport>
    {
        public GH_NodeSupport() : base(new StructNodeSupport()) { }
        public GH_NodeSupport(StructNodeSupport v) : base(v) { }
        public override string TypeDescription { get { return "Structural Node Support"; } }
        public override string TypeName { get { return "NodeSupport"; } }
    }
}
