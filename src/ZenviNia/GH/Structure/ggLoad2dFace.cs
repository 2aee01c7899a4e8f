/*
 * Creates face loads on 2d finite elements from a load case, an element or element list, and a
 * pressure vector. The vector is scaled by a unit factor, the axis reference is chosen from the
 * Local and Projected flags, and valroLixUtil.allocateLoad2dFace builds the loads. The ID of each
 * load is kept in mExistData so that ClearData can pass them to valroLixUtil.clearLoads before the
 * next solution.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using ZenviNia.StructuralHidden;

using StructuralV2 = ZenviNia.Structure;

namespace ZenviNia.GH.Structure
{
    using Structure = ZenviNia.Structure;

    public class ggLoad2dFace : valroLixComp
    {
        public ggLoad2dFace() : base(valroLix.mPref + "Load2dFace", "ggFL", "Create Face Loads for 2d Elements", valroLix.mGHCat, valroLix.mGHSubCat+"Loads") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.senary; } }
        /// <summary>
        /// Input indices are 0 load case, 1 elements, 2 pressure, 3 Local Axis, 4 Projected and 5
        /// Units. Three of these inputs share the nickname "P".
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Load" + ggLoadCase.mName, ggLoadCase.mAbrev, "Load " + ggLoadCase.mName, GH_ParamAccess.item);
            pManager.AddGenericParameter("Loaded Elements", "P", "Loaded Elements or list of Elements", GH_ParamAccess.item);
            pManager.AddVectorParameter("Pressure", "P", "Pressure Vector", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Local Axis", "L", "Local Axis", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Projected", "P", "Projected Loads", GH_ParamAccess.item, false);
            // The Stress enum names label the Units integer input, and KiloPascal is the default.
            string[] units = Enum.GetNames(typeof(Units.Stress));
            pManager.AddIntegerParameter("Units", "U", "Units " + valroLixBasic.summarizeEnum(units), GH_ParamAccess.item, (int)Units.Stress.KiloPascal);
            valroLixBasic.setIntParameterWithEnum(pManager[5] as Grasshopper.Kernel.Parameters.Param_Integer, units);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Face Loads", "L", "Face Loads", GH_ParamAccess.list);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo goo = null;
            GH_LoadCase lc = null;
            // If the load case, the elements or the pressure is missing, the method returns and
            // sets no output.
            if (!DA.GetData(0, ref lc))
                return;
            if (!DA.GetData(1, ref goo))
                return;
            GH_Vector ghv = null;
            if (!DA.GetData(2, ref ghv))
                return;
            bool local = false, proj = false;
            DA.GetData(3, ref local);
            DA.GetData(4, ref proj);
            // Projected takes priority over Local: Projected true gives Project whatever Local is,
            // Local alone gives Local, and neither gives Global.
            Structure.StructLoads.AxisReference ax = proj ? Structure.StructLoads.AxisReference.Project : local ? Structure.StructLoads.AxisReference.Local : 
                Structure.StructLoads.AxisReference.Global;
            Units.Stress unit = Units.Stress.KiloPascal;
            int unitInt = 0;
            DA.GetData(5, ref unitInt);
            try
            {
                unit = (Units.Stress)unitInt;
            }
            catch (Exception) { }
            // KipPerSquareInch is used unscaled. Any other unit divides each component by
            // GetPressureUnitFactor(unit), so a Z of 5 with a factor f becomes 5/f.
            double unitFac = unit == Units.Stress.KipPerSquareInch ? 1
                : 1 / Units.GetPressureUnitFactor(unit);
            Rhino.Geometry.Vector3d v = new Vector3d(ghv.Value.X * unitFac, ghv.Value.Y * unitFac, ghv.Value.Z * unitFac);
            
            // A GH_List input makes one load per element of the list. A single GH_FiniteElem makes
            // exactly one load, and anything else gives an error.
            GH_List gl = goo as GH_List;
            if (gl != null)
            {
                List<Structure.StructLoads.StructLoad> loads = valroLixUtil.allocateLoad2dFace(gl.Value as Structure.StructLists.StructList, lc.Value, ax, v);
                
                List<GH_StructLoad> ghloads = new List<GH_StructLoad>(loads.Count);
                for (int i = 0; i < loads.Count; i++)
                {
                    ghloads.Add(new GH_StructLoad(loads[i]));
                    // The ID is recorded so that ClearData can remove this load when the component
                    // is recomputed.
                    mExistData.Add(loads[i].ID);
                }
                DA.SetDataList(0, ghloads);
            }
            else
            {
                GH_FiniteElem gfe = goo as GH_FiniteElem;
                if (gfe == null)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, ("Element input must contain elements or group of elements!"));
                    return;
                }
                Structure.StructLoads.StructLoad load = valroLixUtil.allocateLoad2dFace(gfe.Value, lc.Value, ax, v);

                List<GH_StructLoad> ghloads = new List<GH_StructLoad>(1);
                ghloads.Add(new GH_StructLoad(load));
                mExistData.Add(load.ID);
                DA.SetDataList(0, ghloads);
            }
        }
        /// <summary>
        /// clearLoads needs the recorded IDs, so it runs before mExistData is emptied;
        /// base.ClearData is called last.
        /// </summary>
        public override void ClearData() { valroLixUtil.clearLoads(mExistData); mExistData.Clear(); base.ClearData(); }

        public override Guid ComponentGuid { get { return new Guid("{433C0651-1CE0-450B-8A93-B6C077DFEF07}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
    }
}
