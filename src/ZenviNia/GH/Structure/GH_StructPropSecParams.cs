/*
 * Wraps the nested StructPropSec.Parameters type as goo; the parameterless constructor passes a
 * new Parameters object, so a default goo holds parameters and not nothing.
 */
using ZenviNia.Structure.Props;

namespace ZenviNia.GH.Structure
{
    public class GH_StructPropSecParams : GH_GG_Goo<StructPropSec.Parameters>
    {
        public GH_StructPropSecParams() : base(new StructPropSec.Parameters()) { }
        public GH_StructPropSecParams(StructPropSec.Parameters v) : base(v) { }
        public override string TypeDescription { get { return "Section Property Parameters"; } }
        public override string TypeName { get { return "PropSecParams"; } }
    }
}
