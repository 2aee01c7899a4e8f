/*
 * Produces a GH_StructPropSecParams item through the same path as the quarternary parameters
 * component. Wired section modifiers replace a default Section_Analysis, the six strengths stay 0
 * when unwired, and the fabrication code is read as an integer. The label, library, flip flag,
 * colour and first argument are the same fixed values, with a scale of 0.01 times mScaleToCAD.
 * Only the fully qualified type names and the list of optional inputs differ.
 */
#pragma warning disable CS1591
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;

using System;

using Rhino.Geometry;

using GH_IO.Serialization;
using ZenviNia.Structure.Props;
using ZenviNia.Structure;
using ZenviNia.GGRhino;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Hidden variant of the section property parameters component, with the same inputs.
    /// </summary>
    public class drariVoSectionPropertyParametersSS_OBSOLETE : valroLixCompStructureAttributes
    {
        public drariVoSectionPropertyParametersSS_OBSOLETE() : base(valroLix.mPref + "SectionPropertyParameters", "ggSPP", "Structural Section Property Parameters") { }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Sect Prop Params", "PP", "Section property parameters", GH_ParamAccess.item);
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Prop Sect Mod", "M", "Optional property section modifiers", GH_ParamAccess.item);
            pManager.AddNumberParameter("Fy Yield Strength", "Fy", "Öptional steel yield strength for flange or general section to be used in design. Not applicable to concrete sections", GH_ParamAccess.item);
            pManager.AddNumberParameter("Fyw Yield Strength", "Fyw", "Öptional steel yield strength for web of section (if applicable) to be used in design. Not applicable to concrete sections", GH_ParamAccess.item);
            pManager.AddNumberParameter("Fu Ultimate Strength", "Fu", "Öptional steel ultimate strength for flange or general section to be used in design. Not applicable to concrete sections", GH_ParamAccess.item);
            pManager.AddNumberParameter("FyHS Yield Strength", "FyHS", "Öptional steel yield strength for flange or general section for HIGH STRENGTH option to be used in design. Not applicable to concrete sections", GH_ParamAccess.item);
            pManager.AddNumberParameter("FywHS Yield Strength", "FywHS", "Öptional steel yield strength for web of section (if applicable) for HIGH STRENGTH option to be used in design. Not applicable to concrete sections", GH_ParamAccess.item);
            pManager.AddNumberParameter("FuHS Ultimate Strength", "FuHS", "Öptional steel ultimate strength for flange or general section for HIGH STRENGTH option to be used in design. Not applicable to concrete sections", GH_ParamAccess.item);
            // The enum names are attached to the integer input at index 7, which is the
            // fabrication code input added next, so its position must not shift.
            var names = System.Enum.GetNames(typeof(ZenviNia.Structure.SpaceGass.FabricationCode));
            pManager.AddIntegerParameter("Fabrication Code", "FC", "Fabtrication Code applicable to a Steel cross section. Not applicable to concrete sections", GH_ParamAccess.item, 0);
            valroLixBasic.setIntParameterWithEnum((pManager[7] as Grasshopper.Kernel.Parameters.Param_Integer), names);

            // Inputs 0 to 6 are marked optional; the fabrication code input is not listed and
            // relies on its default of 0.
            pManager[0].Optional = true;
            pManager[1].Optional = true;
            pManager[2].Optional = true;
            pManager[3].Optional = true;
            pManager[4].Optional = true;
            pManager[5].Optional = true;
            pManager[6].Optional = true;
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // If mScaleToCAD were 1, dScale would be 0.01; the strengths themselves are passed
            // unscaled.
            double dFy = 0, dFyW = 0, dFu = 0, dFyHS =0 , dFyWHS = 0, dFuHS = 0, dScale = 0.01 * ZenviNia.GGRhino.GGRhino.mScaleToCAD;
            string label = "", sLib = ""; bool bFlipped = false;
            GH_Colour ghc = new GH_Colour();
            StructPropSec.Section_Analysis sam = new StructPropSec.Section_Analysis();
            GH_PropSecMod gh = null;
            // A constant 1 is passed as the first Parameters argument.
            int mShameless = 1;
            // Without modifiers, gh stays null and sam keeps its default, so gh.Value is read only
            // after a successful GetData.
            if (DA.GetData(0, ref gh))
                sam = gh.Value;
            DA.GetData(1, ref dFy);
            DA.GetData(2, ref dFyW);
            DA.GetData(3, ref dFu);
            DA.GetData(4, ref dFyHS);
            DA.GetData(5, ref dFyWHS);
            DA.GetData(6, ref dFuHS);
            // iFC stays 0 when nothing arrives, which matches the input default.
            int iFC = 0; DA.GetData(7, ref iFC);
            // Arguments are positional, with the strengths in order Fy, Fyw, Fu, FyHS, FywHS, FuHS
            // after scale and colour; swapping two doubles would still compile.
            GH_StructPropSecParams ghssp = new GH_StructPropSecParams(new ZenviNia.Structure.Props.StructPropSec.Parameters(mShameless, label, sLib, bFlipped , sam  , dScale,
                ghc.Value, dFy, dFyW, dFu,  dFyHS,  dFyWHS, dFuHS, iFC));
            DA.SetData(0, ghssp);
        }
        /// <summary>
        /// This GUID differs from the quarternary component's, so saved definitions keep resolving
        /// to this hidden class.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{EC0FD751-3712-4063-A17A-512BB00E5794}"); } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.props; } }
    }
}
#pragma warning restore CS1591
