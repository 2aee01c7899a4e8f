/*
 * Builds a model-settings object for the bake component. A fresh SGModelSettings receives the
 * moving-load generation settings when that input is connected and is output wrapped as
 * GH_ModelSettings, which drariVoBakeModel copies into its stored bake options.
 */
using System;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure;
using Grasshopper.Kernel.Parameters;

namespace ZenviNia.GH.Structure
{
  public class drariVoModelSettings : valroLixCompProject
  {
    public drariVoModelSettings() : base(valroLix.mPref + "ModelSettings", "ggMS", "Additional model settings that can be set to the associated " + valroLix.mPref + "Model File.") { }
    public override GH_Exposure Exposure { get { return GH_Exposure.secondary; } }
    protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
    {
      pManager.AddGenericParameter("Moving Load Settings", "M", "The settings which will be applied when a Moving Load Information is applied to the SpaceGass File. XXX Only Works for SPACEGASS14 and Greater", GH_ParamAccess.item);
      pManager[0].Optional = true;
    }
    protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
    {
      pManager.AddGenericParameter("Model Settings", "O", "Misc Model File Options", GH_ParamAccess.item);
    }
    protected override void SolveInstance(IGH_DataAccess DA)
    {
      StructureAnalysisModel.SGModelSettings settings = new StructureAnalysisModel.SGModelSettings();

      GH_MovingLoadGenSettings ml = null;
      // When the input is unconnected, the settings keep whatever the SGModelSettings constructor
      // sets, and the output is still produced.
      if (DA.GetData(0, ref ml))
        settings.mMovingLoadGenerationSettings = ml.Value;
      DA.SetData(0, new GH_ModelSettings(settings));
    }           
    public override Guid ComponentGuid { get { return new Guid("{DE143D57-2459-48D5-BAC5-12749B2724FD}"); } }
    protected override System.Drawing.Bitmap Icon => Properties.Resources.props;
  }
}
