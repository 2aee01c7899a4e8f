/*
 * Builds a section property from a profile, a material, a mark, a lowest id and cross-section
 * parameters. SolveInstance hands its input indices to the static solveSection, which other
 * components call with their own index layouts. Each allocated section's ID goes into the calling
 * component's mExistData, and ClearData releases those IDs before the next solution.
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
using Props = ZenviNia.Structure.Props;

namespace ZenviNia.GH.Structure
{
	public class ggCreateSectionProperty : valroLixCompStructureAttributes
	{
		public ggCreateSectionProperty() : base(valroLix.mPref + "CreateSectionProp", "ggSP", "Create Section Property") { }
		/// <summary>
		/// Lets derived components register under their own name, nickname and description.
		/// </summary>
		public ggCreateSectionProperty(string sName, string sAbbreviation, string sDescription) : base(sName, sAbbreviation, sDescription) { }
		public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }

		public override void ClearData()
		{
			// Releases every section ID that solveSection recorded, then clears the list.
			for (int iProp = 0; iProp < mExistData.Count; iProp++)
				valroLixUtil.releaseSectionProperty(mExistData[iProp]);
			mExistData.Clear();
			base.ClearData();
		}

		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
			pManager.AddGenericParameter("Profile", "P", "String OR SpaceGass Standard Profile", GH_ParamAccess.item);
			pManager.AddTextParameter("Mark", "M", "Mark", GH_ParamAccess.item, "");
			pManager.AddGenericParameter("Material", "M", "Property Material", GH_ParamAccess.item);
			pManager.AddIntegerParameter("Low Prop ID", "PID", "Generated property id lowest number", GH_ParamAccess.item, 1);

			pManager.AddGenericParameter("Section Prop Params", "PP", "Cross Section Parameters", GH_ParamAccess.item);
			// Mark, lowest id and parameters are optional; the profile and the material must be
			// supplied.
			pManager[1].Optional = pManager[3].Optional = pManager[4].Optional = true;
		}

		protected override void RegisterOutputParams(GH_OutputParamManager manager)
		{
			manager.AddGenericParameter("Section Property ", "P", "Section Property", GH_ParamAccess.item);
		}

		protected override void SolveInstance(IGH_DataAccess DA)
		{
			// In this layout the mark is at 1, the material at 2, the lowest id at 3 and the
			// parameters at 4; the profile is always read from index 0.
			solveSection(this, DA, 1, 2, 3, 4);
		}

		/// <summary>
		/// Shared by the older variants, which give their own input indices (iParams -1: none): the
		/// profile is a standard profile, a curve or brep, or a text; the section is allocated and
		/// its id kept for ClearData.
		/// </summary>
		internal static void solveSection(valroLixComp comp, IGH_DataAccess DA, int iMark, int iMat, int iLow, int iParams)
		{
			IGH_Goo profile = null, material = null;
			// If either the profile or the material is missing, the method returns quietly with no
			// output and no message.
			if (!DA.GetData(0, ref profile) || !DA.GetData(iMat, ref material))
				return;
			// Any goo that is not a GH_StructMaterial casts to null and is reported as an invalid
			// material.
			GH_StructMaterial ghMat = material as GH_StructMaterial;
			if (ghMat == null)
			{
				comp.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Invalid Material!");
				return;
			}
			string mark = "";
			int low = 1;
			GH_StructPropSecParams ghParam = new GH_StructPropSecParams();
			// When empty, the mark stays "" and the lowest id stays 1.
			DA.GetData(iMark, ref mark);
			DA.GetData(iLow, ref low);
			if (iParams >= 0)
				DA.GetData(iParams, ref ghParam);
			Props.StructPropSec.Parameters prms = ghParam.Value;
			// The lowest-id input overrides any LowId carried in the parameters.
			prms.LowId = low;
			Props.StructPropSec s = null;
			// The type tests run in order, and the first match picks the allocateSection overload;
			// the standard-profile overload takes no mark.
			if (profile is GH_SGStandardProfile)
				s = valroLixUtil.allocateSection((profile as GH_SGStandardProfile).Value, ghMat.Value, prms);
			else if (profile is GH_Curve)
				s = valroLixUtil.allocateSection((profile as GH_Curve).Value, mark, ghMat.Value, prms);
			else if (profile is GH_Brep)
				s = valroLixUtil.allocateSection((profile as GH_Brep).Value, mark, ghMat.Value, prms);
			else if (profile is GH_String)
				s = valroLixUtil.allocateSection((profile as GH_String).Value, mark, ghMat.Value, prms);
			// Any other profile type, or an allocation that returns null, ends here.
			if (s == null)
				comp.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Unrecognized profile!");
			else
			{
				// The ID is recorded so that the component's ClearData can release it.
				comp.mExistData.Add(s.ID);
				DA.SetData(0, new GH_StructPropSec(s));
			}
		}

		public override Guid ComponentGuid { get { return new Guid("{31F487B6-6EF8-4F01-B2F0-A0E905AD604B}"); } }

		protected override System.Drawing.Bitmap Icon
		{
			get { return ZenviNia.Properties.Resources.props; }
		}
	}
}
