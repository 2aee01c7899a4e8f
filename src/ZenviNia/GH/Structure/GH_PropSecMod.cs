/*
 * Wraps the nested StructPropSec.Section_Analysis type as goo for section property modifiers; the
 * parameterless constructor passes a new Section_Analysis instead of no value.
 */
using ZenviNia.Structure.Props;

namespace ZenviNia.GH.Structure
{
    public class GH_PropSecMod : GH_GG_Goo<StructPropSec.Section_Analysis>
    {
        public GH_PropSecMod() : base(new StructPropSec.Section_Analysis()) { }
        public GH_PropSecMod(StructPropSec.Section_Analysis v) : base(v) { }
        public override string TypeDescription { get { return "Section Property Modifiers"; } }
        public override string TypeName { get { return "PropSecMod"; } }
    }
}
