/*
 * Converts a structural profile shape into an IFC profile definition and outputs it as JSON text.
 * The conversion uses a new IFC database on each solution, together with the scale input.
 */
using System;

using Rhino.Geometry;

using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;

using ZenviNia.Structure;
using ZenviNia.Ifc;

namespace ZenviNia.GH.Structure
{
	public class ggSectionProfileToIFC : valroLixCompStructureAttributeCurve
	{
		public ggSectionProfileToIFC() : base(valroLix.mPref + "SectionPropToIFC", "ggSPToIFC", "Structural Section Profile to IFC") { }

		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
			pManager.AddGenericParameter("SectionProp", "P", "Section Property", GH_ParamAccess.item);
			pManager.AddNumberParameter("Scale", "S", "Scale", GH_ParamAccess.item, 1);
		}

		protected override void RegisterOutputParams(GH_OutputParamManager pManager)
		{
			pManager.AddTextParameter("IFC", "I", "IFC Serialization of property", GH_ParamAccess.item);
		}
		public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }

		protected override void SolveInstance(IGH_DataAccess DA)
		{
			GH_StructProfileShape ghShape = null;
			double dScale = 1;
			// Both inputs must provide data; the scale defaults to 1.
			if (DA.GetData<GH_StructProfileShape>(0, ref ghShape) && DA.GetData<double>(1, ref dScale))
			{
				// Each solution creates a new DatabaseIfc to hold the profile definition, and the
				// scale is passed to GetIFC.
				IfcProfileDef pDef = ghShape.Value.GetIFC(new DatabaseIfc(), dScale);
				// A null result means GetIFC could not map this shape to an IFC profile.
				if (pDef == null)
					AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Unrecognized profile");
				else
				{
					// Only the JSON string is output; the database is not kept.
					string json = pDef.ToJSON();
					DA.SetData(0, json);
				}
			}
		}

		public override Guid ComponentGuid { get { return new Guid("2945baa5-937e-436d-a354-e866a1c721d9"); } }

		protected override System.Drawing.Bitmap Icon
		{
			get { return ZenviNia.Properties.Resources.props; }
		}
	}
}
