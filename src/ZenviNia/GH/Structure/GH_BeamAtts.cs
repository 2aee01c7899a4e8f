/*
 * Beam attribute goo for Grasshopper: a new one holds fresh default attributes, and validity, text
 * and casts come from GH_GG_Goo.
 */
using ZenviNia.Structure.Elements;

namespace ZenviNia.GH.Structure
{
    public class GH_BeamAtts : GH_GG_Goo<StructElem.StructCurveElemAtts>
    {
        public GH_BeamAtts() : base(new StructElem.StructCurveElemAtts()) { }
        public GH_BeamAtts(StructElem.StructCurveElemAtts v) : base(v) { }
        public override string TypeDescription { get { return "Structural Beam Attributes"; } }
        public override string TypeName { get { return "BeamAtts"; } }
    }
}
