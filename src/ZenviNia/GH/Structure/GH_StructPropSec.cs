/*
 * Wraps a StructPropSec as goo and supplies only the section property type name and description;
 * the parameterless constructor passes no value.
 */
using ZenviNia.Structure.Props;

namespace ZenviNia.GH.Structure
{
    public class GH_StructPropSec : GH_GG_Goo<StructPropSec>
    {
        public GH_StructPropSec() { }
        public GH_StructPropSec(StructPropSec v) : base(v) { }
        public override string TypeDescription { get { return "Structural Section Property"; } }
        public override string TypeName { get { return "SectionProp"; } }
    }
}
