/*
 * Grasshopper components that gather bake settings and pass them to the SPACE GASS export
 * routines. Each SolveInstance reads its optional inputs and writes the version, moving-load
 * settings and application path into the BakeOptions of the settings object from EnsureSettings.
 * It then builds a BakeOptions from those settings and sets the template path on it. Finally it
 * calls bakeViaScript when Enabled, the first button or the menu triggers, or bakeVirtual when
 * only the second button does. drariVoDesignSteel reads ApplicationPath back through
 * EnsureSettings, which is how a path entered here reaches the solver.
 */
using System;

using Rhino;
using Rhino.Geometry;
using Rhino.Runtime;
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using ZenviNia.GGRhino;
using ZenviNia.Structure;
using System.IO;
using System.Reflection.Emit;
using static ZenviNia.Structure.StructureAnalysisModel;
using System.Runtime.InteropServices;
using Grasshopper.Kernel.Parameters;

namespace ZenviNia.GH.Structure
{
  /// <summary>
  /// Shared base that supplies both button captions; the first button bakes the model, and the
  /// second leads SolveInstance to bakeVirtual.
  /// </summary>
  public abstract class drariVoBakeModelBase : ggBakeAbstract
  {
    internal static drariVoBakeModelBase mBakeSPACEGASS;
    public drariVoBakeModelBase() { }
    public override string getButtonText() { return "Bake Model"; }
    public override string getButtonTextTwo() { return "Bake SG Txt"; }
  }
  public class drariVoBakeModel : drariVoBakeModelBase
  {
    public drariVoBakeModel() : base() { }
    public override GH_Exposure Exposure { get { return  (GH_Exposure)(GH_Exposure.primary | GH_Exposure.obscure); } }
    protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
    {
      pManager.AddTextParameter("Template Path", "T", "OPTIONAL Template Model FilePath. It is suggested that this model does not contain any geometric information and ONLY attributes which you want to reference.", GH_ParamAccess.item);
      pManager.AddTextParameter("Save Path", "F", "OPTIONAL Input for Saving " + ggPluginBasic.mStrModelType + "Model. " + valroLixBasic.filePathInfo(ggPluginBasic.mExt), GH_ParamAccess.item);
      // The enum member names feed both the description text and the named values on the Version
      // input, so a new SPACEGASSVersion member extends the input without edits here.
      string[] strArray = Enum.GetNames(typeof(SPACEGASSVersion));
      pManager.AddIntegerParameter("Version", "V", "SPACE GASS File Version " + valroLixBasic.summarizeEnum(strArray), GH_ParamAccess.item, 1);
      // Index 2 is the Version input just added; its default of 1 means it needs no Optional flag,
      // and the same holds for Enabled at index 5.
      valroLixBasic.setIntParameterWithEnum(pManager[2] as Param_Integer, strArray);
      pManager.AddGenericParameter("Model Settings", "S", "Additional Application Model Settings that can be set on bake. For SG this includes Moving Load Generation Settings", GH_ParamAccess.item);
      pManager.AddTextParameter("App Path", "P", "Path to SPACE GASS Application folder", GH_ParamAccess.item);
      pManager.AddBooleanParameter("Enabled", "A", "Actively Bake the Structure. If set to true the Button will be overriden to bake the structure.", GH_ParamAccess.item, false);
      // These are Template, Save, Model Settings and App Path, the inputs without defaults;
      // without this flag an unconnected one would keep SolveInstance from running.
      pManager[0].Optional = pManager[1].Optional = pManager[3].Optional = pManager[4].Optional = true;
    }
    protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
    {
      pManager.AddTextParameter("Log", "L", "Log of Bake" + valroLixBasic.NotImplementedMsg(), GH_ParamAccess.item);
      pManager.AddBooleanParameter("Succeeded", "S", "Succeeded", GH_ParamAccess.item);
    }

    protected override void SolveInstance(IGH_DataAccess DA)
    {
      // Template Path input is optional; when left unconnected the template passed on is empty.
      string templatePath = "";
      DA.GetData(0, ref templatePath);
      // The version, moving-load settings and app path below are written into this object's
      // BakeOptions, not into a local copy.
      valroLixSettingsDocObject ds = valroLixSettingsDocObject.EnsureSettings(this);
      string savePath = "";
      DA.GetData(1, ref savePath);
      int version = 0;
      // The version is written only when the input yields a value; the int is cast straight to the
      // enum, so 1 selects the SPACEGASSVersion member whose value is 1.
      if( DA.GetData(2, ref version))
      {
        try
        {
          SPACEGASSVersion ver = (SPACEGASSVersion)version;
          ds.BakeOptions.Version = ver;
        }
        catch
        {

        }
      }    
      GH_ModelSettings sett = new GH_ModelSettings();
      // Only a connected Model Settings input, such as the output of drariVoModelSettings,
      // replaces the stored moving-load settings; otherwise the earlier value on ds.BakeOptions
      // stays.
      if (DA.GetData(3, ref sett))
      {
        ds.BakeOptions.mMovingLoadSettings = sett.Value.mMovingLoadGenerationSettings;
      }

      string ApplicationPath = "", logResult = "";
      // An existing file is used as given. A folder D becomes D\sgwin.exe, and if that file is
      // absent, D\sgcore.exe, because GetDirectoryName strips the file name back to D. If neither
      // file exists, or the path is neither a file nor a folder, a warning is raised and the solve
      // ends before any bake.
      if (DA.GetData(4, ref ApplicationPath))
      {
        if(!File.Exists(ApplicationPath))
        {
          if(Directory.Exists(ApplicationPath))
          {
            ApplicationPath = Path.Combine(ApplicationPath, "sgwin.exe");
            if (!File.Exists(ApplicationPath))
              ApplicationPath = Path.Combine(Path.GetDirectoryName(ApplicationPath), "sgcore.exe");
            if (!File.Exists(ApplicationPath))
            {
              AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Can't find SPACE GASS at " + ApplicationPath);
              return;
            }
          }
          else
          {
            AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Can't find SPACE GASS at " + ApplicationPath);
            return;
          }
        }
        // Only a verified path is stored; with the input unconnected, the path stored earlier
        // remains.
        ds.BakeOptions.ApplicationPath = ApplicationPath;
      }
      // The template path is set on op only, so it is not written back into ds.BakeOptions.
      BakeOptions op = new BakeOptions(ds.BakeOptions);
      op.TemplatePath = templatePath;
      bool b = false;
      // mEnabled is set to true here when Enabled reads true; this method never sets it back to
      // false.
      if (DA.GetData(5, ref b))
        if (b)
          mEnabled = true;
      try
      {
        // Enabled takes priority over both buttons; savePath goes to bakeViaScript as read,
        // possibly empty.
        if (b || ButtonActivate() || MenuActivate())
          valroLixUtil.bakeViaScript(savePath, op, false, ref logResult);
        else if (ButtonTwoActivate())
          valroLixUtil.bakeVirtual(op, ref logResult);
      }
      catch (Exception ex)
      {
        // An exception from either bake route becomes a warning that includes the stack trace.
        AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, valroLix.mPref + ex.Message + ex.StackTrace);
      }
    }
    public override Guid ComponentGuid { get { return new Guid("ef244cf7-4f0e-41dc-8267-36ad01b7899d"); } }
  }
  /// <summary>
  /// Hidden older version without the Version input, so inputs are one index lower than in
  /// drariVoBakeModel.
  /// </summary>
  public class drariVoBakeModelSS2_OBSOLETE : drariVoBakeModelBase
  {
    public drariVoBakeModelSS2_OBSOLETE() : base() { }
    public override GH_Exposure Exposure { get { return  GH_Exposure.hidden; } }
    protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
    {
      pManager.AddTextParameter("Template Path", "T", "OPTIONAL Template Model FilePath. It is suggested that this model does not contain any geometric information and ONLY attributes which you want to reference.", GH_ParamAccess.item);
      pManager.AddTextParameter("Save Path", "F", "OPTIONAL Input for Saving " + ggPluginBasic.mStrModelType + "Model. " + valroLixBasic.filePathInfo(ggPluginBasic.mExt), GH_ParamAccess.item);
      pManager.AddGenericParameter("Model Settings", "S", "Additional Application Model Settings that can be set on bake. For SG this includes Moving Load Generation Settings", GH_ParamAccess.item);
      pManager.AddTextParameter("App Path", "P", "Path to SpaceGass Application folder", GH_ParamAccess.item);
      pManager.AddBooleanParameter("Enabled", "A", "Actively Bake the Structure. If set to true the Button will be overriden to bake the structure.", GH_ParamAccess.item, false);
      pManager[0].Optional = pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = true;
    }
    protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
    {
			pManager.AddTextParameter("Log", "L", "Log of Bake" + valroLixBasic.NotImplementedMsg(), GH_ParamAccess.item);
      pManager.AddBooleanParameter("Succeeded", "S", "Succeeded", GH_ParamAccess.item);
    }

    protected override void SolveInstance(IGH_DataAccess DA)
    {
      string templatePath = "";
      DA.GetData(0, ref templatePath);
      valroLixSettingsDocObject ds = valroLixSettingsDocObject.EnsureSettings(this);
      string savePath = "";
      DA.GetData(1, ref savePath);
      GH_ModelSettings sett = new GH_ModelSettings();
      if (DA.GetData(2, ref sett))
      {
        ds.BakeOptions.mMovingLoadSettings = sett.Value.mMovingLoadGenerationSettings;
      }

      string ApplicationPath = "", logResult = "";
      if (DA.GetData(3, ref ApplicationPath))
      {
        // A folder is tried only for sgwin.exe here; there is no sgcore.exe fallback as in
        // drariVoBakeModel.
        if(!File.Exists(ApplicationPath))
        {
          if(Directory.Exists(ApplicationPath))
          {
            ApplicationPath = Path.Combine(ApplicationPath, "sgwin.exe");
            if (!File.Exists(ApplicationPath))
            { 
              AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Can't find SPACE GASS at " + ApplicationPath);
              return;
            }
          }
          else
          {
            AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Can't find SPACE GASS at " + ApplicationPath);
            return;
          }
        }
        ds.BakeOptions.ApplicationPath = ApplicationPath;
      }
      BakeOptions op = new BakeOptions(ds.BakeOptions);
      op.TemplatePath = templatePath;
      bool b = false;
      if (DA.GetData(4, ref b))
        if (b)
          mEnabled = true;
      try
      {
        if (b || ButtonActivate() || MenuActivate())
          valroLixUtil.bakeViaScript(savePath, op, false, ref logResult);
        else if (ButtonTwoActivate())
          valroLixUtil.bakeVirtual(op, ref logResult);
      }
      catch (Exception ex)
      {
        AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, valroLix.mPref + ex.Message + ex.StackTrace);
      }
    }
    public override Guid ComponentGuid { get { return new Guid("{78C2FCC8-5070-46FC-BB10-3F53D4F3642F}"); } }
  }
  /// <summary>
  /// Variant whose only input is App Path; the template and save paths it passes are always empty,
  /// and the path is stored without any file or folder check.
  /// </summary>
  public class drariVoBakeModelSS_OBSOLETE : drariVoBakeModelBase
  {
    public drariVoBakeModelSS_OBSOLETE() : base() { }
    public override GH_Exposure Exposure { get { return  GH_Exposure.hidden; } }
    protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
    {
      pManager.AddTextParameter("App Path", "P", "Path to SpaceGass Application folder", GH_ParamAccess.item, "C:\\Program Files (x86)\\SPACE GASS 12.85\\sgwin.exe");
    }
    protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
    {
      pManager.AddTextParameter("Log", "L", "Log of Bake" + valroLixBasic.NotImplementedMsg(), GH_ParamAccess.item);
      pManager.AddBooleanParameter("Succeeded", "S", "Succeeded", GH_ParamAccess.item);
    }

    protected override void SolveInstance(IGH_DataAccess DA)
    {
      string templatePath = "";
      valroLixSettingsDocObject ds = valroLixSettingsDocObject.EnsureSettings(this);
      string ApplicationPath = "", logResult = "";
      DA.GetData(0, ref ApplicationPath);
      // Stored on every solve, so this input, or its default, overwrites the shared application
      // path each time.
      ds.BakeOptions.ApplicationPath = ApplicationPath;
      BakeOptions op = new BakeOptions(ds.BakeOptions);
      op.TemplatePath = templatePath;
      try
      {
        if (ButtonActivate() || MenuActivate())
          valroLixUtil.bakeViaScript("", op, false, ref logResult);
        else if (ButtonTwoActivate())
          valroLixUtil.bakeVirtual(op, ref logResult);
      }
      catch (Exception ex)
      {
        AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, valroLix.mPref + ex.Message + ex.StackTrace);
      }
    }
    public override Guid ComponentGuid { get { return new Guid("{D727A56F-077A-4290-93A2-E92F1A564AA4}"); } }
  }
}
