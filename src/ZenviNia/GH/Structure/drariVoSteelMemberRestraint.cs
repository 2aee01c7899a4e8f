/*
 * Creates one intermediate restraint from a restraint type and a position along the member, and
 * outputs it wrapped in GH_SteelRestraint. A negative position is a ratio and is kept as given,
 * while a positive position is an actual length scaled by mScaleFromCAD.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;

using ZenviNia.Structure;
using ZenviNia.Structure.SpaceGass;
using Rhino.Geometry;
using ZenviNia.GGRhino;

namespace ZenviNia.GH.Structure
{
    public class drariVoSteelMemberRestraint : valroLixCompStructureAttributes
    {
        public drariVoSteelMemberRestraint() : base(valroLix.mPref + "SteelMemberRestraint", "ggD", "Generate a SpaceGass Design Member Group from a List of Beam Elements")
        {
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.tertiary; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddIntegerParameter("Restraint Type", "T", "SpaceGass Intermediate Restraint Type" + valroLixBasic.summarizeEnum(Enum.GetNames(typeof(SGRESTRAINTTYPE))), GH_ParamAccess.item, 0);
            valroLixBasic.setIntParameterWithEnum(pManager[0] as Param_Integer, Enum.GetNames(typeof(SGRESTRAINTTYPE)));
            // The position has no default and is not optional, so the solve gives no output until
            // it is supplied.
            pManager.AddNumberParameter("Restraint Position", "P", "Restraint Position along Member. (-) for Ratio or Length (+) for Actual Length", GH_ParamAccess.item);
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Steel Member Restraint", "DG", "Space Gass Steel Design Member Group Restraint", GH_ParamAccess.tree);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            int type = 0;
            // The initial -0.5 never reaches the output, because a restraint is only built when
            // the position is read.
            double lt = -0.5;
            double scale = GGRhino.GGRhino.mScaleFromCAD;
            DA.GetData(0, ref type);
            if (DA.GetData(1, ref lt))
            {
                // For example, -0.25 stays a ratio of 0.25 and zero passes unchanged, while 1500
                // becomes 1500 × scale.
                if (lt > 0)
                    lt *= scale;
                // The type integer is cast unchecked to SGRESTRAINTTYPE.
                GH_SteelRestraint gh = new GH_SteelRestraint(new SGSteelMemberRestraint(lt, (SGRESTRAINTTYPE)type));
                DA.SetData(0, gh);
            }
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer )
        {
            return base.Write(writer);
        }
        public override Guid ComponentGuid { get { return new Guid("{5E24C014-7F21-457E-8EE2-5DBE180CDB90}"); } }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mBeamAtt; } }
    }
}
