/*
 * Wraps a StructureAnalysisModel as goo; mModel is a second read-only name for Value and returns
 * the same model reference.
 */
using ZenviNia.Structure;

namespace ZenviNia.GH.Structure
{
    public class GH_StructModel : GH_GG_Goo<StructureAnalysisModel>
    {
        public GH_StructModel() { }
        public GH_StructModel(StructureAnalysisModel v) : base(v) { }
        public override string TypeDescription { get { return "Structural Analysis Model"; } }
        public override string TypeName { get { return "StructModel"; } }
        public StructureAnalysisModel mModel { get { return Value; } }
    }
}
