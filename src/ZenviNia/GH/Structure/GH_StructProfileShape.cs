/*
 * Wraps a plain StructObj as goo under the profile shape name; its value type is the general
 * StructObj, not a class specific to profiles.
 */
using ZenviNia.Structure;

namespace ZenviNia.GH.Structure
{
    public class GH_StructProfileShape : GH_GG_Goo<StructObj>
    {
        public GH_StructProfileShape() { }
        public GH_StructProfileShape(StructObj v) : base(v) { }
        public override string TypeDescription { get { return "Structural Profile Shape"; } }
        public override string TypeName { get { return "ProfileShape"; } }
    }
}
