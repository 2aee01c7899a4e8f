/*
 * A hidden component that builds beam attributes from two end releases, two end offsets, lowest
 * node and beam ids and a coincident-node tolerance. SolveInstance reads the inputs with a running
 * index in the order RegisterInputParams adds them. It combines them with a fixed empty property
 * name and empty colour into one StructCurveElemAtts, which it outputs wrapped in GH_BeamAtts.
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
	public class ggBeamAttsSS2_OBSOLETE : valroLixCompStructureAttributeCurve
	{
		/// <summary>
		/// Uses the same name and nickname as ggBeamAttsSS_OBSOLETE, so only ComponentGuid tells
		/// the two apart.
		/// </summary>
		public ggBeamAttsSS2_OBSOLETE() : base(valroLix.mPref + "BeamAtts", "ggBA", "Create Beam Attributes") { }

		public override GH_Exposure Exposure
		{
			get
			{
				// Hidden exposure keeps the component off the toolbar, while documents that
				// already contain it can still load it.
				return GH_Exposure.hidden;
			}

		}

		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
			// Each release input gets a default GH_ElemRelease as persistent data, so an unwired
			// input still supplies a value.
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
			// By its description, a negative tolerance forces new nodes and zero uses the plugin
			// default; the value is passed through unchanged.
			pManager.AddNumberParameter("Coincident Node Tol", "T", "Generated nodes coincidence tolerance for existing, negative to force creation, zero rhino plugin default", GH_ParamAccess.item, 0);

			// Only inputs 0 to 5 are marked optional; the tolerance at index 6 relies on its
			// default of 0 instead.
			pManager[0].Optional = pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = true;
		}
		protected override void RegisterOutputParams(GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter("BeamAtts", "A", "Attributes of Beam", GH_ParamAccess.item);
		}
		protected override void SolveInstance(IGH_DataAccess DA)
		{
			// Property name and colour are not inputs: every beam gets an empty name and
			// Color.Empty.
			GH_String ghProp = new GH_String("");
			GH_Colour ghC = new GH_Colour(System.Drawing.Color.Empty);

			// iIndex must advance in registration order, so adding or reordering an input means
			// moving the matching read here.
			int iIndex = 0;
			GH_ElemRelease ghRelA = new GH_ElemRelease(), ghRelB = new GH_ElemRelease();
			// Each input left empty keeps its preset value: default releases and offsets, 1 for
			// both start ids and 0 for the tolerance.
			DA.GetData(iIndex++, ref ghRelA);
			DA.GetData(iIndex++, ref ghRelB);

			GH_Vector ghOA = new GH_Vector(), ghOB = new GH_Vector();
			DA.GetData(iIndex++, ref ghOA);
			DA.GetData(iIndex++, ref ghOB);

			GH_Integer ghNodeStart = new GH_Integer(1);
			DA.GetData(iIndex++, ref ghNodeStart);

			GH_Integer ghStart = new GH_Integer(1);
			DA.GetData(iIndex++, ref ghStart);
			var ghNodeTol = new GH_Number(0);
			DA.GetData(iIndex++, ref ghNodeTol);

			// The argument order is beam start id, name, 0, colour, false, Standard member type,
			// node start id, releases A and B, offsets A and B, then the tolerance.
			GH_BeamAtts basic = new GH_BeamAtts(new ZenviNia.Structure.Elements.StructElem.StructCurveElemAtts(ghStart.Value, ghProp.Value, 0, ghC.Value,
							false, ZenviNia.Structure.SpaceGass.Member.MemberType.Standard, ghNodeStart.Value, ghRelA.Value, ghRelB.Value, ghOA.Value, ghOB.Value, ghNodeTol.Value));
			DA.SetData(0, basic);
		}
		public override bool Write(GH_IWriter writer)
		{
			return base.Write(writer);
		}
		public override Guid ComponentGuid
		{
			// Saved documents find this component by its GUID, so the value must not change.
			get { return new Guid("{3b53782d-15f2-4d17-a217-f631f77ab40e}"); }
		}

		protected override System.Drawing.Bitmap Icon
		{
			get { return valroLix.mBeamAtt ; }
		}
	}
}
