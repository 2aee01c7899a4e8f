/*
 * Wraps a StructLoadCaseCombination as goo; like the load case goo, it implements
 * IGH_ComboCandidate and passes the wrapped combination's ID through, so both can be read by ID.
 */
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.GH.Structure
{
    public class GH_LoadCaseCombo : GH_GG_Goo<StructLoadCaseCombination>, IGH_ComboCandidate
    {
        public GH_LoadCaseCombo() { }
        public GH_LoadCaseCombo(StructLoadCaseCombination v) : base(v) { }
        public int ID { get { return Value.ID; } }
        public override string TypeDescription { get { return "Structural Load Case Combination"; } }
        public override string TypeName { get { return "LoadCaseCombo"; } }
    }
}
