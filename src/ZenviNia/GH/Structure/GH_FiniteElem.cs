/*
 * Finite element goo for Grasshopper. The parameterless constructor leaves the value null, so the
 * goo is invalid until a value is cast in.
 */
using ZenviNia.Structure.Elements;

namespace ZenviNia.GH.Structure
{
    public class GH_FiniteElem : GH_GG_Goo<IStructFiniteElement>
    {
        public GH_FiniteElem() { }
        public GH_FiniteElem(IStructFiniteElement v) : base(v) { }
        public override string TypeDescription { get { return "Structural Finite Element"; } }
        public override string TypeName { get { return "FiniteElem"; } }
    }
}
