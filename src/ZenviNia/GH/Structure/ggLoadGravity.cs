/*
 * Creates a self-weight load. It reads a GH_LoadCase and an acceleration vector, asks
 * valroLixUtil.allocateLoadGravity for the load and outputs it as a GH_StructLoad. The IDs of
 * created loads gather in mExistData, and ClearData hands the whole list to
 * valroLixUtil.clearLoads before emptying it.
 */
using System;
using Grasshopper.Kernel;
using ZenviNia.Structure;
using ZenviNia.Structure.StructLoads;
using Rhino.Geometry;
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
  public class ggLoadGravity : valroLixComp
  {
    public ggLoadGravity() : base(valroLix.mPref + "LoadSelfWeight", "ggGSW", "Create Self Weight", valroLix.mGHCat, valroLix.mGHSubCat + "Loads") { }
    public override GH_Exposure Exposure { get { return GH_Exposure.tertiary; } }
    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      pManager.AddGenericParameter("LoadCase", "C", "Load case or load case ID", GH_ParamAccess.item);
      pManager.AddNumberParameter("X Acceleration", "X", "X Acceleration (m/s^2)", GH_ParamAccess.item, 0.0);
      pManager.AddNumberParameter("Y Acceleration", "Y", "Y Acceleration (m/s^2)", GH_ParamAccess.item, 0.0);
      // The defaults give an acceleration of (0, 0, -9.806) m/s^2 when only a case is connected.
      pManager.AddNumberParameter("Z Acceleration", "Z", "Z Acceleration (m/s^2)", GH_ParamAccess.item, -9.806);
    }
    protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Gravity Load", "G", "Gravity Loads", GH_ParamAccess.item); }
    protected override void SolveInstance(IGH_DataAccess DA)
    {
      GH_LoadCase loadcase = null;
      if(DA.GetData(0, ref loadcase))
      {
        double x = 0.0, y = 0.0, z = 0.0;
        // Each acceleration component keeps its default when unset, so the GetData results need no
        // check.
        DA.GetData(1, ref x);
        DA.GetData(2, ref y);
        DA.GetData(3, ref z);
        StructLoad load = valroLixUtil.allocateLoadGravity(loadcase.Value, new Vector3d(x, y, z));
        // If allocation returns a null load, nothing is output or recorded.
        if (load != null)
        {
          mExistData.Add(load.ID);
          DA.SetData(0, new GH_StructLoad(load));
        }
      }
    }
    public override void ClearData()
    {
      // Loads are released as one batch, rather than one ID at a time as the case components do.
      valroLixUtil.clearLoads(mExistData);
      mExistData.Clear();
      base.ClearData();
    }
    public override Guid ComponentGuid { get { return new Guid("{4b095f62-2399-49a4-8c45-f888c3d84555}"); } }
    protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.TributoryLoad; } }
  }
}
