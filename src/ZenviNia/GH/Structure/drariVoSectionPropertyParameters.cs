/*
 * Builds a section property parameters item from optional section modifiers, six steel strengths
 * and a fabrication code. Each strength is read on its own and stays 0 when unwired. Fields with
 * no input are fixed: a constant 1, an empty label and library, not flipped, a default colour, and
 * a scale of 0.01 times mScaleToCAD. All values go into one StructPropSec.Parameters, which goes
 * out wrapped in GH_StructPropSecParams, and the component appears in the fourth ribbon group.
 */
#pragma warning disable CS1591
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;

using System;

using Rhino.Geometry;

using GH_IO.Serialization;
using ZenviNia.Structure;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.SpaceGass;
using ZenviNia.GGRhino;

namespace ZenviNia.GH.Structure
{
    public class drariVoSectionPropertyParameters : valroLixCompStructureAttributes
    {
        public drariVoSectionPropertyParameters() : base(valroLix.mPref + "SectionPropertyParameters", "ggSPP", "Structural Section Property Parameters") { }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Sect Prop Params", "PP", "Section property parameters", GH_ParamAccess.item);
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // The generic modifiers input is read below as GH_PropSecMod.
            pManager.AddGenericParameter("Prop Sect Mod", "M", "Optional property section modifiers", GH_ParamAccess.item);
            pManager.AddNumberParameter("Fy Yield Strength", "Fy", "Öptional steel yield strength for flange or general section to be used in design. Not applicable to concrete sections", GH_ParamAccess.item);
            pManager.AddNumberParameter("Fyw Yield Strength", "Fyw", "Öptional steel yield strength for web of section (if applicable) to be used in design. Not applicable to concrete sections", GH_ParamAccess.item);
            pManager.AddNumberParameter("Fu Ultimate Strength", "Fu", "Öptional steel ultimate strength for flange or general section to be used in design. Not applicable to concrete sections", GH_ParamAccess.item);
            pManager.AddNumberParameter("FyHS Yield Strength", "FyHS", "Öptional steel yield strength for flange or general section for HIGH STRENGTH option to be used in design. Not applicable to concrete sections", GH_ParamAccess.item);
            pManager.AddNumberParameter("FywHS Yield Strength", "FywHS", "Öptional steel yield strength for web of section (if applicable) for HIGH STRENGTH option to be used in design. Not applicable to concrete sections", GH_ParamAccess.item);
            pManager.AddNumberParameter("FuHS Ultimate Strength", "FuHS", "Öptional steel ultimate strength for flange or general section for HIGH STRENGTH option to be used in design. Not applicable to concrete sections", GH_ParamAccess.item);
            // FabricationCode names are attached to the integer input at index 7, which is the
            // fabrication code input added next; it must stay at that position.
            var names = Enum.GetNames(typeof(FabricationCode));
            pManager.AddIntegerParameter("Fabrication Code", "FC", "Fabtrication Code applicable to a Steel cross section. Not applicable to concrete sections", GH_ParamAccess.item, 0);
            valroLixBasic.setIntParameterWithEnum((pManager[7] as Param_Integer), names);

            // All eight inputs are optional, so the component still produces an item with nothing
            // wired.
            pManager[0].Optional = pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = pManager[6].Optional = pManager[7].Optional = true;
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            double dFy = 0, dFyW = 0, dFu = 0, dFyHS = 0, dFyWHS = 0, dFuHS = 0;
            int iFC = 0;
            // The scale is 0.01 times the CAD factor; if mScaleToCAD were 1000, dScale would be
            // 10.
            string label = "", sLib = ""; bool bFlipped = false; double dScale = 0.01 * ZenviNia.GGRhino.GGRhino.mScaleToCAD;
            GH_Colour ghc = new GH_Colour();
            // sam starts as a new Section_Analysis and is replaced only when modifiers are wired.
            StructPropSec.Section_Analysis sam = new StructPropSec.Section_Analysis();
            GH_PropSecMod gh = null;
            // A constant 1 is passed as the first Parameters argument.
            int mShameless = 1;
            // When no modifiers arrive, GetData returns false and gh stays null, so gh.Value is
            // never read.
            if (DA.GetData(0, ref gh))
                sam = gh.Value;
            DA.GetData(1, ref dFy);
            DA.GetData(2, ref dFyW);
            DA.GetData(3, ref dFu);
            DA.GetData(4, ref dFyHS);
            DA.GetData(5, ref dFyWHS);
            DA.GetData(6, ref dFuHS);
            // iFC takes the input's default of 0 when nothing is wired.
            DA.GetData(7, ref iFC);
            // Arguments are positional; the six doubles go in as Fy, Fyw, Fu, FyHS, FywHS, FuHS
            // after scale and colour, so swapping two of them would still compile.
            GH_StructPropSecParams ghssp = new GH_StructPropSecParams(new StructPropSec.Parameters(mShameless, label, sLib, bFlipped, sam
                , dScale, ghc.Value,
                dFy, dFyW, dFu, dFyHS , dFyWHS,   dFuHS, iFC));
            DA.SetData(0, ghssp);
        }
        public override Guid ComponentGuid { get { return new Guid("{AE2E474F-ECCA-4B23-90B8-48E73E05A93F}"); } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.props; } }
    }
}
#pragma warning restore CS1591
