/*
 * Wraps a 2D structural property as goo on top of GH_StructProp. Duplicate builds a new wrapper
 * around the source's Value through the copy constructor.
 */
using Grasshopper.Kernel.Types;
using GH_IO.Serialization;
using ZenviNia.Structure;
using Struct2DProp = ZenviNia.Structure.Props.Struct2DProp;

namespace ZenviNia.GH.Structure
{
    public class GH_Struct2dProp : GH_StructProp
    {
        public GH_Struct2dProp() : base() { }
        internal GH_Struct2dProp(Struct2DProp r) : base(r) { }

        internal GH_Struct2dProp(GH_Struct2dProp restr) : base(restr.Value) { }

        public override IGH_Goo Duplicate()
        {
            return new GH_Struct2dProp(this);
        }

        public override string TypeDescription { get { return "Struct2dProp"; } }
        public override string TypeName { get { return "Struct2dProp"; } }

    }
}
