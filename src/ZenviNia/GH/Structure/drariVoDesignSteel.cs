/*
 * Runs a SPACE GASS analysis and steel design from Grasshopper and returns the extracted results.
 * SolveInstance does work only when the Enabled input or the button fires. It then gathers solver
 * tasks, design tasks and both result-query lists, and finds the application path in the shared
 * bake settings or by detection. Everything goes to valroLixUtil.design, which fills res and resD.
 * Those lists become data trees on the first two outputs and the returned log goes to the third;
 * when the run is skipped or fails, no output is set.
 */
using System;
using System.Collections.Generic;

using Rhino;
using Rhino.Geometry;
using Rhino.Runtime;
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using ZenviNia.GGRhino;
using System.IO;
using System.Reflection.Emit;
using static ZenviNia.Structure.StructureAnalysisModel;
using ZenviNia.Structure;

namespace ZenviNia.GH.Structure
{
  public class drariVoDesignSteel : valroLixButtonComponentSolveBase
  {
    public drariVoDesignSteel() : base(valroLix.mPref + "DesignSteel", "ggD", "This component will execute Structural Analysis solution and Steel design process.  Advisable to have only one design component per model and manage result extraction using list access in Grasshopper. Ensure that SpaceGass is not open prior to running the Solver.", valroLix.mGHCat, valroLix.mGHSubCat + "Solver") { }
    public override GH_Exposure Exposure { get { return GH_Exposure.primary; } }
    public override string getButtonText() { return "Run Steel Design"; }
    protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
    {
      pManager.AddBooleanParameter("Enabled", "E", "Solver Enabled. This will override the Button to perform Continuous solver updates", GH_ParamAccess.item, false);
      pManager.AddTextParameter("Save Path", "F", "Optional Input for Saving SPACEGASS model. " + valroLixBasic.filePathInfo(ggPluginBasic.mExt), GH_ParamAccess.item);
      pManager.AddBooleanParameter("Close At End", "C", "No longer effective, always assigned to true", GH_ParamAccess.item, true);
      pManager.AddGenericParameter("Analysis Tasks", "A", "Analysis Tasks To be Completed", GH_ParamAccess.list);
      pManager.AddGenericParameter("Design Tasks", "DT", "Design Code Tasks To be Completed. Typically only One Design Task is required", GH_ParamAccess.list);
      pManager.AddGenericParameter("Analysis Result Queries", "AQ", "Analysis Result Queries", GH_ParamAccess.list);
      pManager.AddGenericParameter("Design Result Queries", "DQ", "Design Result Queries. Design Member Groups", GH_ParamAccess.list);
      pManager.AddGenericParameter("Export Options", "O", "Additional Export Options to be completed during Solve Process", GH_ParamAccess.item);
      // Flattening merges all branches of each list input into one list, so a whole model's tasks
      // and queries reach a single design call.
      pManager[3].DataMapping = pManager[4].DataMapping = pManager[5].DataMapping = pManager[6].DataMapping = GH_DataMapping.Flatten;
      // Analysis Tasks and Design Tasks stay required, while the queries and export options may be
      // left unconnected; Enabled and Close At End have defaults.
      pManager[1].Optional = pManager[5].Optional = pManager[6].Optional = pManager[7].Optional = true;
    }
    protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
    {
      pManager.AddGenericParameter("Analysis Results", "RA", "Analysis Results", GH_ParamAccess.tree);
      pManager.AddGenericParameter("Design Results", "RD", "Design Results", GH_ParamAccess.tree);
      pManager.AddTextParameter("Log", "L", "Log", GH_ParamAccess.item);
    }

    protected override void SolveInstance(IGH_DataAccess DA)
    {
      bool close = true;
      bool en = false;
      List<List<object>> res = new List<List<object>>();
      List<List<object>> resD = new List<List<object>>();
      string log = "";

      // The non-short-circuit | runs GetData before en is tested; mEnabled is set whenever GetData
      // yields a value, because that call alone makes the expression true.
      if (DA.GetData(0, ref en) | en)
        mEnabled = true;
      // Because | is used, ButtonActivate is called even when en is already true.
      if (ButtonActivate() | en)
      {
        try
        {
          string saveFilePath = "";
          // An unconnected save path stays empty; a supplied one is completed by
          // filePathWithGhDefault from the current Grasshopper document and the plugin extension.
          if (DA.GetData(1, ref saveFilePath))
            saveFilePath = valroLixBasic.filePathWithGhDefault(saveFilePath, OnPingDocument(), ggPluginBasic.mExt, true);
          DA.GetData(2, ref close);

          List<GH_SolverTask> tasks = new List<GH_SolverTask>();
          DA.GetDataList(3, tasks);
          List<GH_DesignTask> designtasks = new List<GH_DesignTask>();
          DA.GetDataList(4, designtasks);

          List<GH_ResultsExtract> queries = new List<GH_ResultsExtract>(), queriesD = new List<GH_ResultsExtract>();
          DA.GetDataList(5, queries);
          DA.GetDataList(6, queriesD);
          // A path stored by the bake component takes precedence; detection is tried only when
          // none is stored.
          string appPath = valroLixSettingsDocObject.EnsureSettings(this).BakeOptions.ApplicationPath;
          string logR = "";
          if (string.IsNullOrEmpty(appPath))
            appPath = StructureAnalysisModel.DetectSPACEGASSPath();
          if (string.IsNullOrEmpty(appPath))
          {
            AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "XXX Application path needs to be set. Use Bake Component to set SPACE GASS application path");
            return;
          }
          else if (!File.Exists(appPath))
          {
            AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "XXX Application path not found.  Use Bake Component to set SPACE GASS application path");
            return;
          }
          else
          {
            // Input 7 is optional, so when it is unconnected the freshly built default options are
            // passed on.
            GH_SolveExportOptions op=new GH_SolveExportOptions();
            DA.GetData(7, ref op);
            // Each wrapper list is unwrapped to its Value items; design fills res and resD in
            // place, and these become the output trees below.
            log = valroLixUtil.design(appPath, saveFilePath, op.Value, tasks.ConvertAll(x => x.Value), designtasks.ConvertAll(x => x.Value), queries.ConvertAll(x=>x.Value), res, queriesD.ConvertAll(x => x.Value), resD, ref logR);
          }
        }
        catch (Exception ex)
        {
          // A failure while gathering, solving or extracting ends the solve with a warning and
          // leaves the outputs unset.
          AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Error in conducting analysis or extracting result." + ex.Message);
          return;
        }
      }
      else
        return;
      DA.SetDataTree(0, GH_ResultsExtract.convert(res));
      DA.SetDataTree(1, GH_ResultsExtract.convert(resD));
      DA.SetData(2, log);
    }
    public override bool Write(GH_IO.Serialization.GH_IWriter writer)
    {
      return base.Write(writer);
    }
    public override Guid ComponentGuid { get { return new Guid("{7005DD53-760B-4C15-BDED-B1586F22C827}"); } }
    protected override System.Drawing.Bitmap Icon => valroLix.mBeamAtt;
  }
}
