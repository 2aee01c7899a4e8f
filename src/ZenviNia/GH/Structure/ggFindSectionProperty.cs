/*
 * Looks up an existing structural section property by its mark through
 * valroLixUtil.findSectionByMark. It outputs the property when found and otherwise reports an
 * error naming the mark.
 */
using System;

using Rhino.Geometry;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure;
using ZenviNia.Structure.Props;

namespace ZenviNia.GH.Structure
{
	public class ggFindSectionProperty : valroLixCompStructureAttributeCurve
	{
		public ggFindSectionProperty() : base(valroLix.mPref + "FindSectionProp", "ggFSP", "Find Structural Section Property") { }

		protected override void RegisterOutputParams(GH_OutputParamManager manager)
		{
			manager.AddGenericParameter("Structure Section Property ", "P", "Structural Section Property", GH_ParamAccess.item);
		}
		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
			pManager.AddTextParameter("Mark", "M", "Property Mark", GH_ParamAccess.item);
		}

		public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }

		protected override void SolveInstance(IGH_DataAccess DA)
		{
			string sMark = "";
			// The return value is ignored, so an empty input looks up the empty string.
			DA.GetData<string>(0, ref sMark);
			StructPropSec prop = valroLixUtil.findSectionByMark(sMark);
			// A null result means no section is known under this mark, and the output stays empty.
			if (prop == null)
				AddRuntimeMessage(GH_RuntimeMessageLevel.Error, sMark + " not recognized as a generated profile!");
			else
				DA.SetData(0, new GH_StructPropSec(prop));
		}

		public override Guid ComponentGuid { get { return new Guid("{F6436CAE-8E18-4626-8FBF-81F0DBCBBDAC}"); } }

		protected override System.Drawing.Bitmap Icon
		{
			get { return ZenviNia.Properties.Resources.props; }
		}
	}
}
