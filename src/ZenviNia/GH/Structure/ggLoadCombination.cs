/*
 * Builds a case combination from a name, an ID, a list of load cases or combinations and optional
 * factors. Each candidate is reduced to its ID, and valroLixUtil.allocateCaseCombination creates
 * the combination. Its ID is recorded in mExistData for ClearData to release, and the output wraps
 * it in a GH_LoadCaseCombo.
 */
using System;
using System.Collections.Generic;
using Grasshopper.Kernel;
using ZenviNia.Structure;
using Rhino.Geometry;

namespace ZenviNia.GH.Structure
{
  public class ggLoadCombination : valroLixComp
  {
    public ggLoadCombination() : base(valroLix.mPref + "CaseCombination", "ggCC", "Create Case Combination", valroLix.mGHCat, valroLix.mGHSubCat + "Loads") { }
    public override GH_Exposure Exposure { get { return GH_Exposure.primary; } }
    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
      pManager.AddIntegerParameter("ID", "I", "Lowest Acceptable ID", GH_ParamAccess.item, 1);
      pManager.AddGenericParameter("Cases or Combination", "C", "Load Cases or combinations", GH_ParamAccess.list);
      pManager.AddNumberParameter("Factors", "F", "Optional Factors", GH_ParamAccess.list);
      // Marks the factors input just added as optional, so the component still solves without
      // factors.
      pManager[pManager.ParamCount - 1].Optional = true;
      pManager.AddTextParameter("Notes", "N", "Notes", GH_ParamAccess.item, "");
    }
    protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("CaseCombination", "C", "Struct Case Combination", GH_ParamAccess.item); }
    protected override void SolveInstance(IGH_DataAccess DA)
    {
      string name = null;
      if (DA.GetData(0, ref name))
      {
        int id = 0;
        if (DA.GetData(1, ref id))
        {
          List<IGH_ComboCandidate> cases = new List<IGH_ComboCandidate>();
          if (DA.GetDataList(2, cases))
          {
            List<double> factors = new List<double>();
            // The return value is ignored: with no factors connected, an empty list goes to the
            // allocation.
            DA.GetDataList(3, factors);
            // ConvertAll keeps input order, so the ID list follows the order of the connected
            // cases.
            var combo = valroLixUtil.allocateCaseCombination(id, name, cases.ConvertAll(x => x.ID), factors);
            mExistData.Add(combo.ID);
            DA.SetData(0, new GH_LoadCaseCombo(combo));
            string notes = "";
            // Notes are applied to the combination only after it has been allocated and output.
            if(DA.GetData(4, ref notes))
              combo.Description = notes;
          }
        }
      }
    }
    public override Guid ComponentGuid { get { return new Guid("{A6E5ED61-FE24-4EB6-A956-8EAD7787222C}"); } }
    protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.TributoryLoad; } }
    public override void ClearData()
    {
      // Combination IDs are released through releaseLoadCase, the same call ggLoadCase uses.
      for (int i = 0; i < mExistData.Count; i++)
        valroLixUtil.releaseLoadCase(mExistData[i]);
      mExistData.Clear();
      base.ClearData();
    }
  }
}
