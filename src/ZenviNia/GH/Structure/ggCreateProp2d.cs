/*
 * Builds a 2D finite element property from a name, a thickness, a material and a thin-plate flag.
 * Each created property is allocated through valroLixUtil.allocate2dProp, and the returned entry
 * is stored in mExistData. ClearData later releases those entries, so allocations from earlier
 * solutions are freed before new ones are made.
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
using ZenviNia.Structure;
using ZenviNia.Structure.Props;

namespace ZenviNia.GH.Structure
{
	public class ggCreateProp2d : valroLixCompStructureAttributes
	{
		public ggCreateProp2d() : base(valroLix.mPref + "Create 2d Finite Element Prop", "ggP2d", "Create 2d Finite Element Prop") { }
		public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }

		/// <summary>
		/// Releases every property allocated since the last clear, then empties the list, so
		/// allocations do not pile up across solutions; base.ClearData runs last.
		/// </summary>
		public override void ClearData()
		{
			for (int iMat = 0; iMat < mExistData.Count; iMat++)
				valroLixUtil.release2dProp(mExistData[iMat]);
			mExistData.Clear();
			base.ClearData();
		}

		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
			pManager.AddTextParameter("Name", "N", "Name of 2D Property", GH_ParamAccess.item);
			pManager.AddNumberParameter("Thickness", "t", "Thickness of 2D Property", GH_ParamAccess.item);
			pManager.AddGenericParameter("Material", "M", "Material", GH_ParamAccess.item);
			pManager.AddBooleanParameter("Thin", "T", "Thin Plate (Kirchoff) else Thick (Mindlin)", GH_ParamAccess.item, true);
		}

		protected override void RegisterOutputParams(GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter("Structure Finite Element Property", "P", "Structure Finite Element Property", GH_ParamAccess.item);
		}

		protected override void SolveInstance(IGH_DataAccess DA)
		{
			try
			{
				int j = 0;
				string sName = "";
				// The reads are nested: a missing name, thickness or material leaves the output
				// empty, with no message.
				if (DA.GetData(j++, ref sName))
				{
					// Every allocation here uses id 1.
					int id = 1;
					double dThick = 0;
					if (DA.GetData(j++, ref dThick))
					{
						GH_StructMaterial ghMat = null;
						if (DA.GetData(j++, ref ghMat))
						{
							GH_Boolean ghThin = new GH_Boolean(true);
							// Reads the thin flag at fixed index 3 rather than through j; its
							// default of true is kept when the input is empty.
							DA.GetData(3, ref ghThin);
							// The thickness is multiplied by mScaleFromCAD; with a factor of
							// 0.001, for example, an input of 200 becomes 0.2.
							Struct2DProp prop = new Struct2DProp(sName, ghMat.Value, dThick * GGRhino.GGRhino.mScaleFromCAD, ghThin.Value);
							// The allocation entry is kept so that ClearData can release it.
							mExistData.Add(valroLixUtil.allocate2dProp(prop, id));
							GH_Struct2dProp basic = new GH_Struct2dProp(prop);
							DA.SetData(0, basic);
						}
					}
				}
			}
			catch (Exception e)
			{
				// Any exception becomes an error message on the component, with its stack trace,
				// instead of escaping the solution.
				AddRuntimeMessage(GH_RuntimeMessageLevel.Error, e.Message + " " + e.StackTrace);
			}
		}

		public override Guid ComponentGuid { get { return new Guid("{d51ab5ce-d26c-4a29-b50f-1482c1b9e90a}"); } }

		protected override System.Drawing.Bitmap Icon
		{
			get { return valroLix.mAddFE; }
		}
	}
}
