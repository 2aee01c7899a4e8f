/*
 * Grasshopper component that assigns a vehicle or pressure load to a vehicle path inside a
 * moving-load scenario. SolveInstance reads the scenario, path and load. It picks the load type
 * from the load's runtime type, scales the start position by the CAD factor and asks valroLixUtil
 * to allocate a PathLoad, whose ID it keeps in mExistData. ClearData hands those IDs back to
 * valroLixUtil, so each solution's allocations are released before the next solution runs.
 */
using Grasshopper.Special;
using Grasshopper.Kernel;
using System;
using System.Drawing;
using Rhino.Display;
using Rhino.Geometry;
using Grasshopper;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure;
using ZenviNia.Structure.SpaceGass;
using ZenviNia.GGRhino;
using GH_IO.Serialization;

using ComponentGuid = System.Guid;

namespace ZenviNia.GH.Structure
{
    public class drariVoPathLoad : ZenviNia.GH.Structure.valroLixComp
    {
        public drariVoPathLoad() : base(ZenviNia.GH.Structure.valroLix.mPref + "PathLoad", "ggPL", "SPACEGASS Path Load", ZenviNia.GH.Structure.valroLix.mGHCat, ZenviNia.GH.Structure.valroLix.mGHSubCat + "LoadsBridge")
        {
            Hidden = true;
        }
        public override ComponentGuid ComponentGuid
        { get { return new ComponentGuid("{783E8FB9-E906-4D48-AD72-0AC78283761B}"); } }
        public override GH_Exposure Exposure { get { return GH_Exposure.secondary; } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.TributoryLoad; } }
        /// <summary>
        /// Only the first three inputs have no default. The numeric inputs all have defaults, so
        /// their reads normally succeed, and the zero initial values in SolveInstance apply only
        /// when a read fails.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Scenario", "S", "Moving Load Scenario to Assign Load", GH_ParamAccess.item);
            pManager.AddGenericParameter("Path", "P", "Vehicle Path to Assign Load", GH_ParamAccess.item);
            pManager.AddGenericParameter("Load", "V", "Vehicle or Pressure Load to be assigned to the Path", GH_ParamAccess.item);
            pManager.AddNumberParameter("Start Pos", "S", "Start Position of the Load", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Speed", "S", "Speed of the Load m/s", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Delay", "D", "Delay of the loading in seconds", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Load Factor", "F", "Load Factor", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Lane Factor", "S", "Lane Factor", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Dynamic Factor", "D", "Dynamic Factor", GH_ParamAccess.item, 1.3);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Path Load", "L", "Path Load", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_MovingLoadScenario scen = null;
            GH_StructPath path = null;
            IGH_MovingLoadDefine load = null;
            double start = 0, speed = 0, delay = 0, load_factor = 0, lane_factor = 0;
            double dynamic = 1.3;
            // Nothing is allocated or output unless the scenario, path and load are all read; if
            // any one is missing, the output stays empty.
            if (DA.GetData<GH_MovingLoadScenario>(0, ref scen) && DA.GetData<GH_StructPath>(1, ref path) && DA.GetData<IGH_MovingLoadDefine>(2, ref load))
            {
                SGPathLoadType loadtype = SGPathLoadType.vehicle;
                // Any load that is not a GH_StructUserVehiclePressure is treated as a vehicle
                // load.
                if (load is GH_StructUserVehiclePressure)
                    loadtype = SGPathLoadType.pressure;
                DA.GetData<double>(3, ref start);
                DA.GetData<double>(4, ref speed);
                DA.GetData<double>(5, ref delay);
                DA.GetData<double>(6, ref load_factor);
                DA.GetData<double>(7, ref lane_factor);
                DA.GetData<double>(8, ref dynamic);
                // Only the start position is multiplied by mScaleFromCAD; speed, delay and the
                // three factors pass through unchanged. For example, with a factor of 0.001 a
                // start of 5000 becomes 5.
                double len = GGRhino.GGRhino.mScaleFromCAD;
                // The as-cast yields null when the path value is not a PathVehicle.
                PathLoad pl = valroLixUtil.allocatePathLoad(scen.Value.ID, path.Value as PathVehicle, loadtype, load.ID, start * len, speed, delay, load_factor, lane_factor, dynamic);
                // The ID is recorded so that ClearData can release this PathLoad later.
                mExistData.Add(pl.ID);
                DA.SetData(0, new GH_StructObj(pl));
            }
        }
        public override void ClearData()
        {
            // Release runs before the list is cleared, because clearing first would lose the IDs
            // needed to free the allocations.
            valroLixUtil.releasePathLoad(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
    }
}
