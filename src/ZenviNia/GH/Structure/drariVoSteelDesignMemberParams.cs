/*
 * Builds an SGSteelMemberDesignParams value holding major and minor axis effective lengths,
 * bending effective lengths, end restraints and intermediate restraints. It outputs this wrapped
 * in GH_SteelMemberDesignParams. Lengths follow one sign rule: a negative value is a ratio and is
 * passed unchanged, while a positive value is an actual length converted with mScaleFromCAD. The
 * unit kind of the whole group comes from the sign of the major-axis value. The other three
 * lengths are only checked against it. Intermediate restraints come in as GH_SteelRestraint items,
 * such as those the restraint component outputs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;

using ZenviNia.Structure;
using ZenviNia.Structure.SpaceGass;
using Rhino.Geometry;

namespace ZenviNia.GH.Structure
{
    public class drariVoSteelDesignMemberParams : valroLixCompStructureAttributes
    {
        public drariVoSteelDesignMemberParams() : base(valroLix.mPref + "SteelDesignMemberParams", "ggSDP", "Generate a SpaceGass Design Member Group from a List of Beam Elements")
        { }

        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }
        
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("Calculate Lc Major", "C", "Calculate Lc Major from a buckling analysis (Y/N)", GH_ParamAccess.item, false);
            pManager.AddNumberParameter("Lc Major Eff Length", "L", "Specified Major Axis Effective Length. (-) for Ratio or Length (+) for Actual Length", GH_ParamAccess.item, -1);
            pManager.AddBooleanParameter("Lc Major Braced", "B", "Major axis braced in position at both ends of group. Default by True", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Calculate Lc Minor", "C", "Calculate Lc Major from a buckling analysis (Y/N)", GH_ParamAccess.item, false);
            pManager.AddNumberParameter("Lc Minor Eff Length", "L", "Specified Major Axis Effective Length. (-) for Ratio or Length (+) for Actual Length", GH_ParamAccess.item, -1);
            pManager.AddBooleanParameter("Lc Minor Braced", "B", "Minor axis braced in position at both ends of group. Default by True", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Calculate Lb", "Lb", "Calculate Lb+ and Lb- from Restraint positiions. True by default", GH_ParamAccess.item, true);
            pManager.AddNumberParameter("Lb Pos Eff Length", "LP", "Specified Effective Length for Positive Bending. (-) for Ratio or Length (+) for Actual Length", GH_ParamAccess.item, -1);
            pManager.AddNumberParameter("Lb Negative Eff Length", "LN", "Specified Effective Length Negative Bending. (-) for Ratio or Length (+) for Actual Length", GH_ParamAccess.item, -1);
            pManager.AddBooleanParameter("Load Height Top", "T", "Load Height Top, rather than positioned at centre of design member", GH_ParamAccess.item, false);
            pManager.AddIntegerParameter("Start Top", "ST", "Design Member Start Top Restraint" + valroLixBasic.summarizeEnum(Enum.GetNames(typeof(SGRESTRAINTTYPE))), GH_ParamAccess.item, 0);
            // The index given to setIntParameterWithEnum must match the input just added. The four
            // restraint inputs occupy indices 10 to 13 in order.
            valroLixBasic.setIntParameterWithEnum(pManager[10] as Param_Integer, Enum.GetNames(typeof(SGRESTRAINTTYPE)));
            pManager.AddIntegerParameter("Start Btm", "SB", "Design Member Start Btm Restraint" + valroLixBasic.summarizeEnum(Enum.GetNames(typeof(SGRESTRAINTTYPE))), GH_ParamAccess.item, 0);
            valroLixBasic.setIntParameterWithEnum(pManager[11] as Param_Integer, Enum.GetNames(typeof(SGRESTRAINTTYPE)));
            pManager.AddIntegerParameter("End Top", "ET", "Design Member End Top Restraint" + valroLixBasic.summarizeEnum(Enum.GetNames(typeof(SGRESTRAINTTYPE))), GH_ParamAccess.item, 0);
            valroLixBasic.setIntParameterWithEnum(pManager[12] as Param_Integer, Enum.GetNames(typeof(SGRESTRAINTTYPE)));
            pManager.AddIntegerParameter("End Btm", "EB", "Design Member End Btm Restraint" + valroLixBasic.summarizeEnum(Enum.GetNames(typeof(SGRESTRAINTTYPE))), GH_ParamAccess.item, 0);
            valroLixBasic.setIntParameterWithEnum(pManager[13] as Param_Integer, Enum.GetNames(typeof(SGRESTRAINTTYPE)));
            pManager.AddGenericParameter("Intermediate Restraints Top", "IT", "Intermediate Design Member Gruop Restraints", GH_ParamAccess.list);
            pManager.AddGenericParameter("Intermediate Restraints Btm", "IB", "Intermediate Design Member Gruop Restraints", GH_ParamAccess.list);
            // Only the intermediate restraint lists are optional. All other inputs have defaults.
            pManager[14].Optional = pManager[15].Optional = true;
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Member Design Params", "DG", "Space Gass Member Design Group Parameters", GH_ParamAccess.tree);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // The locals start at the registered defaults.
            bool lcm = false;
            bool lcmm = false;
            bool lcMinor = false;
            double lcmaj = -1; double lcmin = -1;  double lbp = -1; double lbn = -1;
            bool lcMajBr = true;
            bool lcMinBr = true;
            int lT = 0; int lb = 0; int rT = 0; int rb = 0;
            bool loadTop = false;
            List<GH_SteelRestraint> irt = new List<GH_SteelRestraint>();
            List<GH_SteelRestraint> irb = new List<GH_SteelRestraint>();

            // lcmm receives input 0, Calculate Lc Major. lcm later receives input 3, Calculate Lc
            // Minor, and lcMinor receives input 6, Calculate Lb. They are passed to the
            // constructor in that order.
            DA.GetData(0, ref lcmm);
            // lcmMajLength is true when the major value is negative, that is a ratio. A positive
            // value is scaled, so 3000 becomes 3000 × mScaleFromCAD. Zero is neither scaled nor
            // negative, so lcmMajLength is false and the group is treated as Absolute.
            DA.GetData(1, ref lcmaj); bool lcmMajLength = lcmaj < 0; if (lcmaj > 0) lcmaj *= GGRhino.GGRhino.mScaleFromCAD;
            DA.GetData(2, ref lcMajBr);
            DA.GetData(3, ref lcm);
            // The minor length follows the same sign rule.
            DA.GetData(4, ref lcmin); if (lcmin > 0) lcmin *= GGRhino.GGRhino.mScaleFromCAD;
            // Each later length is checked against the major-axis sign. A mismatch only raises a
            // warning and is still passed on.
            if (lcmMajLength != (lcmin < 0)) AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Length units are not consistant. Ensure consistant use of ratio or length units");
            DA.GetData(5, ref lcMinBr);
            DA.GetData(6, ref lcMinor);
            // Positive-bending length is scaled only when positive, as above.
            DA.GetData(7, ref lbp); if (lbp > 0) lbp *= GGRhino.GGRhino.mScaleFromCAD;
            if (lcmMajLength != (lbp < 0)) AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Length units are not consistant. Ensure consistant use of ratio or length units");
            // Negative-bending length is scaled the same way and is compared against the
            // major-axis sign on the next line.
            DA.GetData(8, ref lbn); if (lbn > 0) lbn *= GGRhino.GGRhino.mScaleFromCAD;
            if (lcmMajLength != (lbn < 0)) AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Length units are not consistant. Ensure consistant use of ratio or length units");
            DA.GetData(9, ref loadTop);
            DA.GetData(10, ref lT);
            DA.GetData(11, ref lb);
            DA.GetData(12, ref rT);
            DA.GetData(13, ref rb);
            // Unconnected intermediate lists stay empty, and empty lists are passed on.
            DA.GetDataList(14, irt);
            DA.GetDataList(15, irb);

            // Relative units are chosen when the major value was negative, otherwise Absolute.
            // With all defaults, every length is -1 and the group is Relative. Restraint integers
            // are cast unchecked to SGRESTRAINTTYPE, and intermediate restraints are unwrapped
            // through Value.
            SGSteelMemberGroup.SGSteelMemberDesignParams mgrp = new SGSteelMemberGroup.SGSteelMemberDesignParams(lcmMajLength ? SGSteelMemberGroup.SGMEMBERGROUPUNITS.Relative : SGSteelMemberGroup.SGMEMBERGROUPUNITS.Absolute, lcmm, lcmaj, lcMajBr, lcm, lcmin, lcMinBr, lcMinor, lbp, lbn, loadTop, new SGSteelMemberRestraints((SGRESTRAINTTYPE)lT, (SGRESTRAINTTYPE)lb, (SGRESTRAINTTYPE)rT, (SGRESTRAINTTYPE)rb, irt.ConvertAll(x => x.Value), irb.ConvertAll(x => x.Value)));
        
            DA.SetData(0, new GH_SteelMemberDesignParams(mgrp));
        }

        /// <summary>
        /// Serialisation adds nothing beyond the base component.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer )
        {
            return base.Write(writer);
        }
        public override Guid ComponentGuid { get { return new Guid("{29E7FDC9-6129-49E6-A331-596E0431361B}"); } }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mBeamAtt; } }
    }
}
