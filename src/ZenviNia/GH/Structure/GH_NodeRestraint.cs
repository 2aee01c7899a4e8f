/*
 * Wraps a StructNodeRestraint as goo. The parameterless constructor starts from a new
 * StructNodeRestraint rather than no value, and DuplicateNodeRestraint wraps what the restraint's
 * Duplicate returns.
 */
using ZenviNia.Structure;

namespace ZenviNia.GH.Structure
{
    public class GH_NodeRestraint : GH_GG_Goo<StructNodeRestraint>
    {
        public GH_NodeRestraint() : base(new StructNodeRestraint()) { }
        public GH_NodeRestraint(StructNodeRestraint v) : base(v) { }
        public override string TypeDescription { get { return "Structural Node Restraint"; } }
        public override string TypeName { get { return "NodeRestraint"; } }
        public GH_NodeRestraint DuplicateNodeRestraint() { return new GH_NodeRestraint(Value.Duplicate()); }
    }
}
