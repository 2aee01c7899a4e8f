/*
 * Two components create node loads from a load case and either a single structural node or a
 * structural list of nodes. The current one takes an optional force vector and an optional moment
 * vector and requires at least one of them; its unit defaults to kip when isActiveRhinoImperial
 * returns true and to kN otherwise. The obsolete one requires a force vector and always passes
 * Vector3d.Unset as the moment. Both convert vectors by the chosen force unit, build loads with
 * valroLixUtil.allocateLoadNode, record every load ID in mExistData and remove those loads in
 * ClearData.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using ZenviNia.Structure;
using ZenviNia.Utility;
using StructLists = ZenviNia.Structure.StructLists;
using StructLoads = ZenviNia.Structure.StructLoads;

namespace ZenviNia.GH.Structure
{
    public class ggLoadNode : valroLixComp
    {
        public ggLoadNode( ) : base(valroLix.mPref + "LoadNode", "ggNL", "Create Node Load", valroLix.mGHCat, valroLix.mGHSubCat + "Loads") { }
        public override GH_Exposure Exposure => GH_Exposure.quarternary;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("LoadCase", "C", "Load case", GH_ParamAccess.item);
            // A generic item input, so either a GH_List holding a StructList or a GH_Node can
            // arrive; SolveInstance tells them apart by type.
            pManager.AddGenericParameter("Loaded Nodes", "N", "Loaded Nodes List or individual nodes", GH_ParamAccess.item);
            pManager.AddVectorParameter("Load Direction and Magnitude", "V", "Load Direction and Magnitude", GH_ParamAccess.item);
            pManager.AddVectorParameter("Moment Direction and Magnitude", "M", "Moment Direction and Magnitude", GH_ParamAccess.item);

            Units.Force defaultUnit = isActiveRhinoImperial() ? Units.Force.kip : Units.Force.kN;
            string[] units = System.Enum.GetNames(typeof(Units.Force));
            // The default is the integer value of defaultUnit, and summarizeEnum appends the unit
            // names to the description.
            pManager.AddIntegerParameter("Units", "U", "Units" + valroLixBasic.summarizeEnum(units), GH_ParamAccess.item, (int)defaultUnit);
            valroLixBasic.setIntParameterWithEnum(pManager[4] as Grasshopper.Kernel.Parameters.Param_Integer, units);
            // Force and moment are each optional, but SolveInstance rejects a solution where
            // neither is set.
            pManager[3].Optional = pManager[2].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Node Loads", "S", "Node Loads", GH_ParamAccess.list);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo nodes = null;
            GH_LoadCase lc = null;
            if (!DA.GetData<GH_LoadCase>(0, ref lc) || !DA.GetData(1, ref nodes))
                return;

            // Starting both at Unset lets an unconnected input stay invalid, so IsValid below
            // tells which vectors were supplied.
            Vector3d v = Vector3d.Unset, m = Vector3d.Unset;
            DA.GetData(2, ref v);
            DA.GetData(3, ref m);
            if ( !v.IsValid && !m.IsValid)
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Force or moment vector should be defined!");
                return;
            }

            int iunit = 0;
            DA.GetData(4, ref iunit);
            Units.Force unit = Units.Force.kN;
            try { unit = (Units.Force)iunit; }
            catch (Exception) { }
            // Units.Force.None leaves both vectors unchanged; otherwise the force is divided by
            // the unit factor and the moment is divided too, then for kip or lb multiplied by
            // 0.3048, so with a factor of 2 a kip moment of 10 becomes 5 × 0.3048 = 1.524.
            if (unit != Units.Force.None)
            {
                double dFactor = Units.getForceUnitFactor(unit);
                if (v.IsValid)
                    v /= dFactor;
                if (m.IsValid)
                    m = m / dFactor * (unit == Units.Force.kip || unit == Units.Force.lb ? 0.3048 : 1);
            }
            // A structural list must have type Node; any other list type only reports an error and
            // produces no loads.
            if (nodes is GH_List ls && (ls.Value is StructLists.StructList l))
            {
                if (l.Type != StructLists.StructListType.Node)
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Structural List must comprise of nodes");
                else
                {
                    List<StructLoads.StructLoadNode> loads = valroLixUtil.allocateLoadNode(l, lc.Value, v, m, "");
                    List<GH_StructLoad> temp = new List<GH_StructLoad>(loads.Count);
                    for (int i = 0; i < loads.Count; i++)
                    {
                        mExistData.Add(loads[i].ID);
                        temp.Add(new GH_StructLoad(loads[i]));
                    }
                    DA.SetDataList(0, temp);
                    return;
                }
            }
            else if (nodes is GH_Node gNode)
            {
                List<StructLoads.StructLoadNode> loads = valroLixUtil.allocateLoadNode(gNode.Value, lc.Value, v, m, "");
                List<GH_StructLoad> temp = new List<GH_StructLoad>(loads.Count);
                for (int i = 0; i < loads.Count; i++)
                {
                    mExistData.Add(loads[i].ID);
                    temp.Add(new GH_StructLoad(loads[i]));
                }
                DA.SetDataList(0, temp);
            }
            else
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Input must be a structural node or an list of nodes");
        }
        /// <summary>
        /// Removes the loads created in the last solution, then clears the ID list and the base
        /// data.
        /// </summary>
        public override void ClearData()
        {
            valroLixUtil.clearLoads(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
        public override Guid ComponentGuid => new Guid("{4395F6D4-F354-47FF-9F15-3487C87ECFFD}");
        protected override System.Drawing.Bitmap Icon => Properties.Resources.TributoryLoad;
    }
    /// <summary>
    /// Kept with hidden exposure and its own GUID; it shares ggLoadNode's name and nickname but has
    /// no moment input and its force vector is required.
    /// </summary>
    public class ggLoadNodeSS_OBSOLETE : valroLixComp
    {
        public ggLoadNodeSS_OBSOLETE( ) : base(valroLix.mPref + "LoadNode", "ggNL", "Create Node Load", valroLix.mGHCat, valroLix.mGHSubCat + "Loads") { }
        public override GH_Exposure Exposure => GH_Exposure.hidden;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("LoadCase", "C", "Load case", GH_ParamAccess.item);
            pManager.AddGenericParameter("Loaded Nodes", "N", "Loaded Nodes List or individual nodes", GH_ParamAccess.item);
            pManager.AddVectorParameter("Load Direction and Magnitude", "V", "Load Direction and Magnitude", GH_ParamAccess.item);
            // The persistent value 1 is the default index into Units.Force, labelled with the enum
            // names.
            ParameterForceUnit param = new ParameterForceUnit();
            param.SetPersistentData(1);
            valroLixBasic.setIntParameterWithEnum(param, System.Enum.GetNames(typeof(Units.Force)));
            pManager.AddParameter(param, "Load Unit", "U", "Load Unit", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Node Loads", "S", "Node Loads", GH_ParamAccess.list);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo nodes = null;
            GH_LoadCase lc = null;
            if (!DA.GetData<GH_LoadCase>(0, ref lc) || !DA.GetData(1, ref nodes))
                return;
            GH_Vector gvForce = null;
            // Unlike ggLoadNode, a missing force vector silently ends the solution with no output.
            if (!DA.GetData(2, ref gvForce))
                return;

            int iunit = 0;
            DA.GetData(3, ref iunit);
            Units.Force unit = Units.Force.kN;
            try { unit = (Units.Force)iunit; }
            catch (Exception) { }
            Vector3d v = gvForce.Value;
            if (unit != Units.Force.None)
            {
                double dFactor = Units.getForceUnitFactor(unit);
                // Divides each component separately, giving the same result as dividing the whole
                // vector by dFactor.
                v = new Vector3d(v.X / dFactor, v.Y / dFactor, v.Z / dFactor);
            }
            if (nodes is GH_List ls && (ls.Value is StructLists.StructList l))
            {
                if (l.Type != StructLists.StructListType.Node)
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Structural List must comprise of nodes");
                else
                {
                    // The moment is always Unset here, so these node loads carry force only.
                    List<StructLoads.StructLoadNode> loads = valroLixUtil.allocateLoadNode(l, lc.Value, v, Vector3d.Unset, "");
                    List<GH_StructLoad> temp = new List<GH_StructLoad>(loads.Count);
                    for (int i = 0; i < loads.Count; i++)
                    {
                        mExistData.Add(loads[i].ID);
                        temp.Add(new GH_StructLoad(loads[i]));
                    }
                    DA.SetDataList(0, temp);
                    return;
                }
            }
            else if (nodes is GH_Node gNode)
            {
                List<StructLoads.StructLoadNode> loads = valroLixUtil.allocateLoadNode(gNode.Value, lc.Value, v, Vector3d.Unset, "");
                List<GH_StructLoad> temp = new List<GH_StructLoad>(loads.Count);
                for (int i = 0; i < loads.Count; i++)
                {
                    mExistData.Add(loads[i].ID);
                    temp.Add(new GH_StructLoad(loads[i]));
                }
                DA.SetDataList(0, temp);
            }
            else
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Input must be a structural node or an list of nodes");
        }
        public override void ClearData()
        {
            valroLixUtil.clearLoads(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
        public override Guid ComponentGuid => new Guid("{6d70ed0b-1631-4665-940e-08474059d11a}");
        protected override System.Drawing.Bitmap Icon => Properties.Resources.TributoryLoad;
    }
}
