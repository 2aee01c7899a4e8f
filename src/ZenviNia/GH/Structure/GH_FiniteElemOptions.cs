/*
 * Goo that carries finite element generation options in Grasshopper; a new one holds fresh default
 * options, with casts and text from GH_GG_Goo.
 */
using ZenviNia.Structure.Elements;

namespace ZenviNia.GH.Structure
{
    public class GH_FiniteElemOptions : GH_GG_Goo<FiniteElementOptions>
    {
        public GH_FiniteElemOptions() : base(new FiniteElementOptions()) { }
        public GH_FiniteElemOptions(FiniteElementOptions v) : base(v) { }
        public override string TypeDescription { get { return "Finite Element Generation Options"; } }
        public override string TypeName { get { return "FEOptions"; } }
    }
}
