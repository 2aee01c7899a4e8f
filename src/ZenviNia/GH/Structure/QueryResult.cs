/*
 * Grasshopper components that turn beam elements and load cases or combinations into
 * result-extraction queries for 1D element forces. Both read the beams as one flattened list, map
 * them to IDs, and create one GH_ResultsExtract per load case or combination, with the same ID
 * list in each. ggQuery1dForce passes six flags that select which force and moment components to
 * query, while ggQuery1dForces calls createResultForces1d with no component selection. Each takes
 * an absolute-values flag, wrapped in Results1DOption.
 */
using System.Collections.Generic;
using System;
using Grasshopper.Kernel.Special;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel;
using ZenviNia.Structure.Results;
using ZenviNia.Structure.Elements;

namespace ZenviNia.GH.Structure
{
  /// <summary>
  /// Results of 1d Forces of given Combo Candidates (Load Cases or Load Combinations)
  /// </summary>
  public class ggQuery1dForce : GH_Component
  {
    /// <inheritdoc/>
    public ggQuery1dForce() : base(valroLix.mPref + "Query" + valroLix.mLabelBeam + "Force", "ggQuery" + valroLix.mLabelBeam + "For", "Query " + valroLix.mLabelBeam + " Element Forces", valroLix.mGHCat, valroLix.mGHSubCat + "Solver") { }
    /// <inheritdoc/>
    public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }

    /// <inheritdoc/>
    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      pManager.AddGenericParameter("Curve Elements", "E", "Curve Elements", GH_ParamAccess.list);
      // Flatten turns a tree of elements into one list, so all beams go into a single query per
      // case instead of one query per branch.
      pManager[0].DataMapping = GH_DataMapping.Flatten;
      pManager.AddGenericParameter("Load Case", "C", "Load Case", GH_ParamAccess.list);
      pManager.AddBooleanParameter("Fx", "Fx", "Fx", GH_ParamAccess.item, false);
      pManager.AddBooleanParameter("Fy", "Fy", "Fy", GH_ParamAccess.item, false);
      pManager.AddBooleanParameter("Fz", "Fz", "Fz", GH_ParamAccess.item, false);
      pManager.AddBooleanParameter("Mxx", "Mxx", "Mxx", GH_ParamAccess.item, false);
      pManager.AddBooleanParameter("Myy", "Myy", "Myy", GH_ParamAccess.item, false);
      pManager.AddBooleanParameter("Mzz", "Mzz", "Mzz", GH_ParamAccess.item, false);
      pManager.AddBooleanParameter("Absolute Values", "A", "Absolute Values", GH_ParamAccess.item, false);
    }

    /// <inheritdoc/>
    protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Result Query", "Q", "Result Query", GH_ParamAccess.item); }

    /// <inheritdoc/>
    protected override void SolveInstance(IGH_DataAccess DA)
    {
      List<GH_Beam> beams = new List<GH_Beam>();
      if (DA.GetDataList(0, beams))
      {
        List<IGH_ComboCandidate> combos = new List<IGH_ComboCandidate>();
        // Both elements and cases are required; if either input is empty, no output is set.
        if (DA.GetDataList(1, combos))
        {
          // Each flag defaults to false on its input, so with nothing wired every component flag
          // is passed to createResultForce1d as false.
          bool bFx = false, bFy = false, bFz = false, bMxx = false, bMyy = false, bMzz = false;
          DA.GetData(2, ref bFx);
          DA.GetData(3, ref bFy);
          DA.GetData(4, ref bFz);
          DA.GetData(5, ref bMxx);
          DA.GetData(6, ref bMyy);
          DA.GetData(7, ref bMzz);

          // IDs are taken in input order, and the whole list is shared by every case's query
          // below.
          List<int> ids = new List<int>(beams.Count);
          for (int i = 0; i < beams.Count; i++)
            ids.Add(beams[i].Value.ID);
          bool bAbs = false;
          DA.GetData(8, ref bAbs);

          List<GH_ResultsExtract> results = new List<GH_ResultsExtract>(combos.Count);
          // One extract per case, so three load cases wired in give three queries, each over all
          // the beams.
          for (int i = 0; i < combos.Count; i++)
            results.Add(new GH_ResultsExtract(valroLixUtil.createResultForce1d(ids, combos[i].ID, bFx, bFy, bFz, bMxx, bMyy, bMzz, new Results1DOption(bAbs))));
          DA.SetDataList(0, results);
        }
      }
    }

    /// <inheritdoc/>
    public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return base.Write(writer); }
    /// <inheritdoc/>
    public override Guid ComponentGuid { get { return new Guid("{93e7e89d-6af3-46d5-bced-ff0abd87a6bd}"); } }
    /// <inheritdoc/>
    protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.BeamAttribute; } }
  }

  /// <summary>
  /// Results of 1d Forces of given Combo Candidates (Load Cases or Load Combinations)
  /// </summary>
  public class ggQuery1dForces : GH_Component
  {
    /// <inheritdoc/>
    public ggQuery1dForces() : base(valroLix.mPref + "Query" + valroLix.mLabelBeam + "Forces", "ggQuery" + valroLix.mLabelBeam + "For", "Query " + valroLix.mLabelBeam + " Element Forces", valroLix.mGHCat, valroLix.mGHSubCat + "Solver") { }
    /// <inheritdoc/>
    public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }

    /// <inheritdoc/>
    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      pManager.AddGenericParameter("Curve Elements", "E", "Curve Elements", GH_ParamAccess.list);
      pManager[0].DataMapping = GH_DataMapping.Flatten;
      pManager.AddGenericParameter("Load Case", "C", "Load Case", GH_ParamAccess.list);
      pManager.AddBooleanParameter("Absolute Values", "A", "Absolute Values", GH_ParamAccess.item, false);
    }

    /// <inheritdoc/>
    protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Result Query", "Q", "Result Query", GH_ParamAccess.item); }

    /// <inheritdoc/>
    protected override void SolveInstance(IGH_DataAccess DA)
    {
      List<GH_Beam> beams = new List<GH_Beam>();
      if (DA.GetDataList(0, beams))
      {
        List<IGH_ComboCandidate> combos = new List<IGH_ComboCandidate>();
        if (DA.GetDataList(1, combos))
        {
          // Same ID mapping as ggQuery1dForce, written as a ConvertAll, with the same input order.
          List<int> ids = beams.ConvertAll(x => x.Value.ID);

          bool bAbs = false;
          DA.GetData(2, ref bAbs);

          List<GH_ResultsExtract> results = new List<GH_ResultsExtract>(combos.Count);
          // Same one-query-per-case loop as the component above, but with no per-component flags;
          // only the absolute-values option is passed.
          for (int i = 0; i < combos.Count; i++)
            results.Add(new GH_ResultsExtract(valroLixUtil.createResultForces1d(ids, combos[i].ID, new Results1DOption(bAbs))));
          DA.SetDataList(0, results);
        }
      }
    }

    /// <inheritdoc/>
    public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return base.Write(writer); }
    /// <inheritdoc/>
    public override Guid ComponentGuid { get { return new Guid("{984165DA-1726-466E-BABD-07137B880135}"); } }
    /// <inheritdoc/>
    protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.BeamAttribute; } }
  }
}
