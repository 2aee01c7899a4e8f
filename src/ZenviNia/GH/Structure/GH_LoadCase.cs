/*
 * Wraps a StructLoadCase as goo and, through IGH_ComboCandidate, exposes the wrapped case's ID
 * next to the type name and description.
 */
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.GH.Structure
{
    public class GH_LoadCase : GH_GG_Goo<StructLoadCase>, IGH_ComboCandidate
    {
        public GH_LoadCase() { }
        public GH_LoadCase(StructLoadCase v) : base(v) { }
        public int ID { get { return Value.ID; } }
        public override string TypeDescription { get { return "Structural Load Case"; } }
        public override string TypeName { get { return "LoadCase"; } }
    }
}
