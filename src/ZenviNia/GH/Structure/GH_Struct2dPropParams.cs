/*
 * Carries a Struct2DProp.Parameters value between components as goo. It always reports itself
 * valid and shows the fixed text "Struct2dPropParams" instead of the parameters' contents. It can
 * only be built from a value, and Duplicate wraps that same value in a new goo.
 */
using Grasshopper.Kernel.Types;
using GH_IO.Serialization;
using Grasshopper.GUI;
using Grasshopper.GUI.Canvas;
using System.Windows.Forms;
using ZenviNia.Structure;
using Struct2d = ZenviNia.Structure.Props.Struct2DProp;

namespace ZenviNia.GH.Structure
{
    internal class GH_Struct2dPropParams : GH_Goo<Struct2d.Parameters>
    {
        public GH_Struct2dPropParams(Struct2d.Parameters val) : base(val) { }
        public override IGH_Goo Duplicate()
        {
            return new GH_Struct2dPropParams(Value);
        }
        public override bool IsValid
        {
            get { return true; }
        }
        public override string ToString()
        {
            return "Struct2dPropParams";
        }

        public override string TypeDescription
        {
            get { return "Struct2dPropParams"; }
        }
        public override string TypeName
        {
            get { return "Struct2dPropParams"; }
        }
    }
}
