/*
 * Wraps a ResultBaseReaction as Grasshopper goo; it adds nothing beyond its two constructors and
 * the type name and description shown to users.
 */
using ZenviNia.Structure.Results;

namespace ZenviNia.GH.Structure
{
    public class GH_ResultBaseReaction : GH_GG_Goo<ResultBaseReaction>
    {
        public GH_ResultBaseReaction() { }
        public GH_ResultBaseReaction(ResultBaseReaction v) : base(v) { }
        public override string TypeDescription { get { return "Structural Result Base Reaction"; } }
        public override string TypeName { get { return "StrResultBaseReaction"; } }
    }
}
