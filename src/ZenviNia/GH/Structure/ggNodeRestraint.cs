/*
 * Builds a node restraint from six boolean flags: X, Y and Z, then XX, YY and ZZ. It wraps the
 * resulting StructNodeRestraint as GH_NodeRestraint. Every flag is optional and defaults to false.
 */
using System;

using Rhino.Geometry;

using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
	public class ggNodeRestraint : valroLixCompStructureAttributePoint
	{
		/// <summary>
		/// The name and description are built from shared label strings, so they follow mPref and
		/// mLabelNode.
		/// </summary>
		public ggNodeRestraint() : base (valroLix.mPref + valroLix.mLabelNode + "Restraint", "ggNR", "Create " + valroLix.mLabelNode + "Restraint") { }
		protected override void RegisterOutputParams(GH_OutputParamManager pManager)
		{
			pManager.AddGenericParameter("Restraint", "R", valroLix.mLabelNode + " Restraint", GH_ParamAccess.item);
		}
		public override GH_Exposure Exposure { get { return GH_Exposure.tertiary; } }
		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
			pManager.AddBooleanParameter("Restraint X", "X", "Restraint X Direction", GH_ParamAccess.item, false);
			pManager.AddBooleanParameter("Restraint Y", "Y", "Restraint Y Direction", GH_ParamAccess.item, false);
			pManager.AddBooleanParameter("Restraint Z", "Z", "Restraint Z Direction", GH_ParamAccess.item, false);
			pManager.AddBooleanParameter("Restraint XX", "XX", "Restraint XX Direction", GH_ParamAccess.item, false);
			pManager.AddBooleanParameter("Restraint YY", "YY", "Restraint YY Direction", GH_ParamAccess.item, false);
			pManager.AddBooleanParameter("Restraint ZZ", "ZZ", "Restraint ZZ Direction", GH_ParamAccess.item, false);
			// Each input is both optional and defaulted to false, so an unwired input gives false
			// for that direction.
			pManager[0].Optional = pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = true;
		}
		protected override void SolveInstance(IGH_DataAccess DA)
		{
			// The flags are preset to false, so any read that finds no data leaves false.
			GH_Boolean ghX = new GH_Boolean(false), ghY = new GH_Boolean(false), ghZ = new GH_Boolean(false), ghXX = new GH_Boolean(false), ghYY = new GH_Boolean(false), ghZZ = new GH_Boolean(false);
			DA.GetData(0, ref ghX);
			DA.GetData(1, ref ghY);
			DA.GetData(2, ref ghZ);
			DA.GetData(3, ref ghXX);
			DA.GetData(4, ref ghYY);
			DA.GetData(5, ref ghZZ);

			// The flags must reach the constructor in this order: X, Y, Z, XX, YY, ZZ.
			ZenviNia.Structure.StructNodeRestraint nr = new ZenviNia.Structure.StructNodeRestraint(ghX.Value, ghY.Value, ghZ.Value, ghXX.Value, ghYY.Value, ghZZ.Value);

			DA.SetData(0, new GH_NodeRestraint(nr));
		}

		/// <summary>
		/// The output is restraint data, not geometry, so baking is turned off.
		/// </summary>
		public override bool IsBakeCapable { get { return false; } }
		public override Guid ComponentGuid { get { return new Guid("{fb97468e-c51d-44e3-8efb-3f343c2d4ac9}"); } }

		protected override System.Drawing.Bitmap Icon
		{
			get { return valroLix.mNodeRestraint; }
		}
	}
}
