/*
 * Builds a beam-attributes item from two end releases, two end offsets, starting node and beam
 * IDs, and a coincident-node tolerance. SolveInstance reads inputs with a running index in the
 * order RegisterInputParams adds them, so the two lists must change together. Offsets and
 * tolerance are converted by the plug-in's CAD scale factor and packed with a member type fixed to
 * Beam into a StructCurveElemAtts, which goes out wrapped in GH_BeamAtts.
 */
#pragma warning disable CS1591
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;

using System;

using Rhino.Geometry;

using GH_IO.Serialization;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.SpaceGass;
using ZenviNia.GGRhino;

namespace ZenviNia.GH.Structure
{
    public class drariVoBeamAttsSS3_OBSOLETE : valroLixCompStructureAttributes
    {
        /// <summary>
        /// Name, nickname and description are built from the shared prefix and the beam label.
        /// </summary>
        public drariVoBeamAttsSS3_OBSOLETE() : base(valroLix.mPref + ggCreateBeam.mLabel + "Atts", "ggBA", "Create " + ggCreateBeam.mLabel + " Attributes") { }

        /// <summary>
        /// Hidden exposure keeps the component off the ribbon, while saved definitions can still
        /// find it through the GUID below.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // Each release input gets its own parameter instance with a default GH_ElemRelease as
            // persistent data, so an unwired end still supplies a release value.
            ggParamBeamRelease_OBSOLETE r1 = new ggParamBeamRelease_OBSOLETE();
            r1.SetPersistentData(new GH_ElemRelease());
            ggParamBeamRelease_OBSOLETE r2 = new ggParamBeamRelease_OBSOLETE();
            r2.SetPersistentData(new GH_ElemRelease());
            pManager.AddParameter(r1, "ReleaseA", "RA", ggCreateBeam.mLabel + " End Release end A", GH_ParamAccess.item);
            pManager.AddParameter(r2, "ReleaseB", "RB", ggCreateBeam.mLabel + " End Release end B", GH_ParamAccess.item);
            pManager.AddVectorParameter("OffsetA", "OA", ggCreateBeam.mLabel + " offset end A", GH_ParamAccess.item);
            pManager.AddVectorParameter("OffsetB", "OB", ggCreateBeam.mLabel + " offset end B", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Low Node ID", "NID", "Generated node id lowest number", GH_ParamAccess.item, 1);
            pManager.AddIntegerParameter("Low Beam ID", "BID", "Generated beam id lowest number", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Coincident Node Tol", "T", "Generated nodes coincidence tolerance for existing, negative to force creation, zero rhino plugin default", GH_ParamAccess.item, 0.0);
            // Inputs 0 to 5 are optional; the tolerance input is left out of this list and relies
            // on its 0.0 default instead.
            pManager[0].Optional = pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = true;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter(ggCreateBeam.mLabel + "Atts", "A", "Attributes of " + ggCreateBeam.mLabel + " Part", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Label and colour have no inputs here, so an empty label and Color.Empty are always
            // passed on.
            string label = ""; GH_Colour ghc = new GH_Colour(System.Drawing.Color.Empty);
            int index = 0;
            GH_ElemRelease hrelease = new GH_ElemRelease(), erelease = new GH_ElemRelease();
            // The index advances after each read, so reads follow registration order; GetData
            // leaves a variable at its initial value when an input has no data, e.g. an unwired
            // OffsetA stays a zero vector.
            DA.GetData(index++, ref hrelease); DA.GetData(index++, ref erelease);
            Vector3d ho = new Vector3d(), eo = new Vector3d();
            DA.GetData(index++, ref ho); DA.GetData(index++, ref eo);
            int iNID = 1, iLID = 1; bool bOrphanIncluded = false;
            DA.GetData(index++, ref iNID); DA.GetData(index++, ref iLID);
            double dTol = 0;
            DA.GetData(index++, ref dTol);
            // Only the vectors and the tolerance are multiplied by this factor, the IDs are not;
            // with a factor of 0.001, an offset of (250,0,0) becomes (0.25,0,0), and a tolerance
            // of 0 stays 0.
            double dScale = ZenviNia.GGRhino.GGRhino.mScaleFromCAD;
            // The third argument is 0 here and the member type is always Beam; release values go
            // in straight from GH_ElemRelease.Value.
            GH_BeamAtts ggb = new GH_BeamAtts(new StructElem.StructCurveElemAtts(iLID, label, 0, ghc.Value, bOrphanIncluded, Member.MemberType.Beam, iNID, hrelease.Value, erelease.Value, ho * dScale, eo * dScale, dTol * dScale));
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
        /// Saved definitions match the component by this GUID, so changing it would break loading
        /// them.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{2b22ee14-7915-464c-8201-fd121cfb4f28}"); } }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mBeamAtt; } }
    }
}
#pragma warning restore CS1591
