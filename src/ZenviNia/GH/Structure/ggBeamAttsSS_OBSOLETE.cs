/*
 * A hidden component that builds beam attributes from two end releases, two end offsets and the
 * lowest node and beam ids. SolveInstance reads the inputs with a running index in registration
 * order and outputs one GH_BeamAtts. The property name, colour and member type are fixed, and the
 * coincident-node tolerance is always 0.
 */
using System;

using Rhino.Geometry;
using ZenviNia.GGRhino;

using GH_IO.Serialization;
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Data;
using Grasshopper.GUI;
using ZenviNia.Ifc;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.SpaceGass;

namespace ZenviNia.GH.Structure
{
	public class ggBeamAttsSS_OBSOLETE : valroLixCompStructureAttributeCurve
	{
		/// <summary>
		/// Uses the same name and nickname as ggBeamAttsSS2_OBSOLETE; only the GUID separates them.
		/// </summary>
		public ggBeamAttsSS_OBSOLETE() : base(valroLix.mPref + "BeamAtts", "ggBA", "Create Beam Attributes") { }

		public override GH_Exposure Exposure
		{
			get
			{
				return GH_Exposure.hidden;
			}

		}

		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
			// Each release input starts with a default GH_ElemRelease, so an unwired input still
			// yields a release.
			ggParamBeamRelease_OBSOLETE paramRelease = new ggParamBeamRelease_OBSOLETE();
			paramRelease.SetPersistentData(new GH_ElemRelease());
			pManager.AddParameter(paramRelease, "ReleaseA", "RA", "Beam End Release end A", GH_ParamAccess.item);

			ggParamBeamRelease_OBSOLETE paramReleaseB = new ggParamBeamRelease_OBSOLETE();
			paramReleaseB.SetPersistentData(new GH_ElemRelease());
			pManager.AddParameter(paramReleaseB, "ReleaseB", "RB", "Beam End Release end B", GH_ParamAccess.item);

			pManager.AddVectorParameter("OffsetA", "OA", "Beam offset end A", GH_ParamAccess.item);
			pManager.AddVectorParameter("OffsetB", "OB", "Beam offset end B", GH_ParamAccess.item);
			
			pManager.AddIntegerParameter("Low Node ID", "NID", "Generated node id lowest number", GH_ParamAccess.item);
			pManager.AddIntegerParameter("Low Beam ID", "BID", "Generated beam id lowest number", GH_ParamAccess.item);

			// All six inputs are optional, so an unwired one falls back to the preset value in
			// SolveInstance.
			pManager[0].Optional = pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = true;
		}
		protected override void RegisterOutputParams(GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter("BeamAtts", "A", "Attributes of Beam", GH_ParamAccess.item);
		}
		protected override void SolveInstance(IGH_DataAccess DA)
		{
			// Every beam gets an empty property name and Color.Empty; neither is an input.
			GH_String ghProp = new GH_String("");
			GH_Colour ghC = new GH_Colour(System.Drawing.Color.Empty);

			// Reads must follow the order in which the inputs are registered.
			int iIndex = 0;
			GH_ElemRelease ghRelA = new GH_ElemRelease(), ghRelB = new GH_ElemRelease();
			DA.GetData(iIndex++, ref ghRelA);
			DA.GetData(iIndex++, ref ghRelB);

			GH_Vector ghOA = new GH_Vector(), ghOB = new GH_Vector();
			DA.GetData(iIndex++, ref ghOA);
			DA.GetData(iIndex++, ref ghOB);

			// Both start ids default to 1 when their input is empty.
			GH_Integer ghNodeStart = new GH_Integer(1);
			DA.GetData(iIndex++, ref ghNodeStart);

			GH_Integer ghStart = new GH_Integer(1);
			DA.GetData(iIndex++, ref ghStart);

			// The final argument, the node tolerance, is always 0 because this component has no
			// tolerance input.
			GH_BeamAtts basic = new GH_BeamAtts(new ZenviNia.Structure.Elements.StructElem.StructCurveElemAtts(ghStart.Value, ghProp.Value, 0, ghC.Value,
							false, ZenviNia.Structure.SpaceGass.Member.MemberType.Standard, ghNodeStart.Value, ghRelA.Value, ghRelB.Value, ghOA.Value, ghOB.Value, 0));
			DA.SetData(0, basic);
		}
		public override bool Write(GH_IWriter writer)
		{
			return base.Write(writer);
		}
		public override Guid ComponentGuid
		{
			// Saved documents look up this component by this GUID.
			get { return new Guid("{095a3ad4-b077-4407-90e2-d791ba2e7e1a}"); }
		}

		protected override System.Drawing.Bitmap Icon
		{
			get { return valroLix.mBeamAtt ; }
		}
	}
}
