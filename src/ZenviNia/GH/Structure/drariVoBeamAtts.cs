/*
 * Builds a beam attribute bundle from optional end releases, end offsets, starting node and beam
 * ids, a coincidence tolerance and a SpaceGass member type, and outputs it wrapped in a
 * GH_BeamAtts for beam-creation components to take as their attributes input. Inputs are read in
 * registration order through a running index, and offsets and tolerance are scaled by
 * mScaleFromCAD before being stored. Label, colour and trim are not inputs and are passed as fixed
 * values.
 */
using System;
using System.Drawing;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using ZenviNia.SolviFen;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using static ZenviNia.Structure.Elements.StructElem;
using Grasshopper.Kernel.Attributes;
namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Component that only packages attribute values; it creates no model elements itself.
    /// </summary>
    public class drariVoBeamAtts : valroLixCompStructureAttributes
    {
        public drariVoBeamAtts() : base((valroLix.mPref + valroLix.mLabelBeam + "Atts"), "ggBA", ("Create " + valroLix.mLabelBeam + " Attributes")) { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // Each release input gets its own persistent default GH_ElemRelease, so an unconnected
            // release input still yields a release value.
            ggParamBeamRelease oRelease = new ggParamBeamRelease();
            oRelease.SetPersistentData(new GH_ElemRelease());
            ggParamBeamRelease oRelease2 = new ggParamBeamRelease();
            oRelease2.SetPersistentData(new GH_ElemRelease());
            pManager.AddParameter(oRelease, "ReleaseA", "RA", (valroLix.mLabelBeam + " End Release end A"), GH_ParamAccess.item);
            pManager.AddParameter(oRelease2, "ReleaseB", "RB", (valroLix.mLabelBeam + " End Release end B"), GH_ParamAccess.item);
            pManager.AddVectorParameter("OffsetA", "OA", (valroLix.mLabelBeam + " offset end A"), GH_ParamAccess.item);
            pManager.AddVectorParameter("OffsetB", "OB", (valroLix.mLabelBeam + " offset end B"), GH_ParamAccess.item);
            // The node and beam id inputs both default to 1 and set the lowest numbers used for
            // generated ids.
            pManager.AddIntegerParameter("Low Node ID", "NID", "Generated node id lowest number", GH_ParamAccess.item, 1);
            pManager.AddIntegerParameter("Low Beam ID", "BID", "Generated beam id lowest number", GH_ParamAccess.item, 1);
            // The tolerance is multiplied by mScaleFromCAD in SolveInstance, so its sign carries
            // through and a negative value stays negative.
            pManager.AddNumberParameter("Coincident Node Tol", "T", "Generated nodes coincidence tolerance for existing, negative to force creation, zero defaults to 0.5mm", GH_ParamAccess.item, 0);
            string[] arName = Enum.GetNames(typeof(ZenviNia.Structure.SpaceGass.Member.MemberType));
            pManager.AddIntegerParameter("MemberType", "T", "SpaceGass Member Type" + valroLixBasic.summarizeEnum(arName), GH_ParamAccess.item, 0);
            // pManager[7] is the MemberType input registered just above, so this index must follow
            // any change to the registration order.
            valroLixBasic.setIntParameterWithEnum(pManager[7] as Param_Integer, arName);
            // Only inputs 0 to 5 are marked optional; the tolerance and member type inputs rely on
            // their registered defaults.
            pManager[0].Optional = pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = true;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter(valroLix.mLabelBeam + "Atts", "A", "Attributes of " + valroLix.mLabelBeam + " Part", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string sLabel = "";
            GH_Colour clr = new GH_Colour(Color.Empty);
            // iIndex advances after every read, so the reads below must stay in the same order as
            // RegisterInputParams.
            int iIndex = 0;
            // GetData leaves a ref argument unchanged when it gets no data, so these defaults
            // stand in for empty optional inputs.
            GH_ElemRelease rA = new GH_ElemRelease(), rB = new GH_ElemRelease();
            DA.GetData(iIndex++, ref rA);
            DA.GetData(iIndex++, ref rB);
            Vector3d vOffA = new Vector3d(), vOffB = new Vector3d();
            DA.GetData(iIndex++, ref vOffA);
            DA.GetData(iIndex++, ref vOffB);
            int iNdID = 1;
            int iBeamID = 1;
            DA.GetData(iIndex++, ref iNdID);
            DA.GetData(iIndex++, ref iBeamID);
            // The colour index and trim flag below are fixed values passed straight into the
            // attributes.
            int iMemberType = (int)ZenviNia.Structure.SpaceGass.Member.MemberType.BeamIncomplete, iColour = 1;
            bool bTrim = false;
            double dCoincTol = 0;
            DA.GetData(iIndex++, ref dCoincTol);
            ZenviNia.Structure.SpaceGass.Member.MemberType memberType = ZenviNia.Structure.SpaceGass.Member.MemberType.BeamIncomplete;
            // If the member type input yields no data, memberType keeps the BeamIncomplete value
            // set above.
            if (DA.GetData(iIndex++, ref iMemberType))
            {
                try
                {
                    memberType = (ZenviNia.Structure.SpaceGass.Member.MemberType)iMemberType;
                }
                catch (Exception) { }
            }
            // For example, with a factor of 0.001 an offset of (100,0,0) becomes (0.1,0,0) and a
            // tolerance of 5 becomes 0.005.
            double dScale = SolviFen.SolviFen.mScaleFromCAD;
            StructElementRelease relA = rA.Value;
            StructElementRelease relB = rB.Value;
            StructCurveElemAtts a = new StructCurveElemAtts(iBeamID, sLabel, iColour, clr.Value, bTrim, memberType, iNdID, relA, relB, vOffA * dScale, vOffB * dScale, dCoincTol * dScale);
            
            GH_BeamAtts b = new GH_BeamAtts(a);
            DA.SetData(0, b);
        }

        /// <summary>
        /// Delegates to the base writer and adds no state of its own.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }

        public override Guid ComponentGuid { get { return new Guid("{0ADBEDAC-442A-49A1-BA74-2CF5ACADB6E7}"); } }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mBeamAtt; } }
    }
}
