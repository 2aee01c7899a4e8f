/*
 * Builds beam attributes like the component above, but adds a SpaceGass member type input whose
 * integer is cast to Member.MemberType. End releases are read as GH_ElemRelease and copied into
 * StructElementRelease objects before packing. Offsets and tolerance are scaled by mScaleFromCAD,
 * and everything is placed in a StructCurveElemAtts that goes out wrapped in GH_BeamAtts. The
 * member type input must stay at position 7, because the enum setup addresses pManager[7]
 * directly.
 */
#pragma warning disable CS1591
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using System;
using System.Drawing;
using Rhino.Geometry;
using Rhino.DocObjects;

using GH_IO.Serialization;

using ZenviNia.Structure.Elements;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.SpaceGass;
using ZenviNia.Structure;
using ZenviNia.GGRhino;

namespace ZenviNia.GH.Structure
{
    public class drariVoBeamAtts_OBSOLETE : valroLixCompStructureAttributes
    {
        public drariVoBeamAtts_OBSOLETE() : base(valroLix.mPref + valroLix.mLabelBeam + "Atts", "ggBA", "Create " + valroLix.mLabelBeam + " Attributes") { }

        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            ggParamBeamRelease_OBSOLETE r1 = new ggParamBeamRelease_OBSOLETE();
            r1.SetPersistentData(new GH_ElemRelease());
            ggParamBeamRelease_OBSOLETE r2 = new ggParamBeamRelease_OBSOLETE();
            r2.SetPersistentData(new GH_ElemRelease());
            pManager.AddParameter(r1, "ReleaseA", "RA", valroLix.mLabelBeam + " End Release end A", GH_ParamAccess.item);
            pManager.AddParameter(r2, "ReleaseB", "RB", valroLix.mLabelBeam + " End Release end B", GH_ParamAccess.item);
            pManager.AddVectorParameter("OffsetA", "OA", valroLix.mLabelBeam + " offset end A", GH_ParamAccess.item);
            pManager.AddVectorParameter("OffsetB", "OB", valroLix.mLabelBeam + " offset end B", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Low Node ID", "NID", "Generated node id lowest number", GH_ParamAccess.item, 1);
            pManager.AddIntegerParameter("Low Beam ID", "BID", "Generated beam id lowest number", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Coincident Node Tol", "T", "Generated nodes coincidence tolerance for existing, negative to force creation, zero rhino plugin default", GH_ParamAccess.item, 0.0);
            // The enum names are summarised into the input description and attached to the integer
            // input at index 7, which is the member type input added just before; inserting an
            // earlier input would shift that index.
            var names = Enum.GetNames(typeof(Member.MemberType));
            pManager.AddIntegerParameter("MemberType", "T", "SpaceGass Member Type" + valroLixBasic.summarizeEnum(names) , GH_ParamAccess.item, 0);
            valroLixBasic.setIntParameterWithEnum((pManager[7] as Param_Integer), names );

            // Inputs 0 to 5 are optional; tolerance and member type are not listed and fall back
            // on their defaults of 0.0 and 0.
            pManager[0].Optional = pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = true;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter(valroLix.mLabelBeam + "Atts", "A", "Attributes of " + valroLix.mLabelBeam + " Part", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string label = ""; GH_Colour ghc = new GH_Colour(Color.Empty);
            int index = 0;
            GH_ElemRelease hrelease = new GH_ElemRelease(), erelease = new GH_ElemRelease();
            DA.GetData(index++, ref hrelease); DA.GetData(index++, ref erelease);
            Vector3d ho = new Vector3d(), eo = new Vector3d();
            DA.GetData(index++, ref ho); DA.GetData(index++, ref eo);
            // iType starts at 0, matching the initial value of ct below, so an unwired member type
            // gives enum value 0.
            int iNID = 1, iLID = 1, iType = 0; bool bOrphanIncluded = false;
            DA.GetData(index++, ref iNID); DA.GetData(index++, ref iLID);
            double dTol = 0;
            DA.GetData(index++, ref dTol);
            // ct keeps enum value 0 unless GetData returns true for the member type input.
            Member.MemberType ct = (Member.MemberType)0;
            if (DA.GetData(index++, ref iType))
            {
                // The cast maps by numeric value, so an input of 2 gives the member whose
                // underlying value is 2.
                try { ct = (Member.MemberType)iType; }
                catch (Exception) { }
            }
            // Offsets and tolerance are multiplied by this factor below; a zero tolerance stays
            // zero after scaling.
            double dScale =ZenviNia.GGRhino.GGRhino.mScaleFromCAD;
            // Arguments go in as x, z, y, xx, zz, yy, so the second argument of the new release is
            // the source z component and the third is y; the rotational pair is swapped the same
            // way.
            StructElementRelease hre = new StructElementRelease(hrelease.Value.x, hrelease.Value.z, hrelease.Value.y, hrelease.Value.xx, hrelease.Value.zz, hrelease.Value.yy);
            StructElementRelease ere = new StructElementRelease(erelease.Value.x, erelease.Value.z, erelease.Value.y, erelease.Value.xx, erelease.Value.zz, erelease.Value.yy);
            // The third argument is 1 here, where the other beam-attributes component passes 0,
            // and the member type comes from ct rather than being fixed to Beam.
            GH_BeamAtts ggb = new GH_BeamAtts(new StructElem.StructCurveElemAtts(iLID, label, 1, ghc.Value, bOrphanIncluded, ct, iNID, hre, ere, ho * dScale, eo * dScale, dTol*dScale));
            DA.SetData(0, ggb);
        }


        /// <summary>
        /// Saving adds nothing beyond what the base class writes.
        /// </summary>
        public override bool Write(GH_IWriter writer)
        {
            return base.Write(writer);
        }

        /// <summary>
        /// Saved definitions match the component by this GUID, so it must stay unchanged.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{70ABB722-80FE-4D7B-B32E-B99C26748152}"); } }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mBeamAtt; } }
    }
}
#pragma warning restore CS1591
