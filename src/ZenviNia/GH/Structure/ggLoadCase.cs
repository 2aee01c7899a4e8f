/*
 * Reads a required name, an integer ID and notes, and builds a StructLoadCase from them. It sends
 * the case to the output wrapped as a GH_LoadCase before handing it to valroLixUtil. The case IDs
 * live in the inherited mExistData list, which ClearData walks in order and then empties before
 * the base class does its own clearing.
 */
using System;
using Grasshopper.Kernel;
using ZenviNia.Structure;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.GH.Structure
{
  /// <summary>
  /// Creates a load case and registers it through valroLixUtil; every case allocated during a solve is
  /// recorded so ClearData can release it.
  /// </summary>
  public class ggLoadCase : valroLixComp
  {
    public ggLoadCase() : base(valroLix.mPref + "LoadCase", "ggLC", "Create Load Case", valroLix.mGHCat, valroLix.mGHSubCat + "Loads") { }
    /// <summary>
    /// mName and mAbrev build the output parameter's name "LoadCase", its nickname and its
    /// description.
    /// </summary>
    internal static string mName = "Case";
    internal static string mAbrev = "C";
    public override GH_Exposure Exposure { get { return GH_Exposure.primary; } }
    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
      // ID falls back to 1 when nothing is connected, and notes fall back to their empty default.
      pManager.AddIntegerParameter("ID", "I", "ID", GH_ParamAccess.item, 1);
      pManager.AddTextParameter("Notes", "N", "Notes", GH_ParamAccess.item, "");
    }
    protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Load" + mName, mAbrev, "Structural Load " + mName, GH_ParamAccess.item); }
    protected override void SolveInstance(IGH_DataAccess DA)
    {
      string name = "";
      // Name has no default, so without it nothing is created, output or recorded.
      if (DA.GetData(0, ref name))
      {
        int id = 0;
        if (DA.GetData(1, ref id))
        {
          string notes = null;
          DA.GetData(2, ref notes);
          StructLoadCase a = new StructLoadCase(id, name, notes);
          GH_LoadCase goo = new GH_LoadCase(a);
          DA.SetData(0, goo);
          // The ID is recorded only after allocation, so ClearData releases just the cases this
          // component actually allocated.
          valroLixUtil.allocateLoadCase(a);
          mExistData.Add(a.ID);
        }
      }
    }
    public override Guid ComponentGuid { get { return new Guid("{fa23b90f-988c-439c-b4b7-768606d6b6e8}"); } }
    protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.TributoryLoad; } }
    public override void ClearData()
    {
      for (int i = 0; i < mExistData.Count; i++)
        valroLixUtil.releaseLoadCase(mExistData[i]);
      // Emptying the list keeps a later ClearData from releasing the same IDs twice.
      mExistData.Clear();
      base.ClearData();
    }
  }
}
