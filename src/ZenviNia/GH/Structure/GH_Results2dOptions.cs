/*
 * Wraps a Results2DOption as Grasshopper goo so 2d result options can travel between components,
 * labelled by its TypeName and TypeDescription.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure;
using ZenviNia.Structure.Results;
using Rhino.Geometry;

namespace ZenviNia.GH.Structure
{
  public class GH_Results2dOptions : GH_GG_Goo<Results2DOption>
  {
    public GH_Results2dOptions() : base(new Results2DOption()) { }
    public GH_Results2dOptions(Results2DOption a) : base(a) { }
    /// <summary>
    /// The copy constructor hands the source wrapper's Value to the base, and Duplicate relies on
    /// it.
    /// </summary>
    public GH_Results2dOptions(GH_Results2dOptions a) : base(a.Value) { }
    public override IGH_Goo Duplicate() { return new GH_Results2dOptions(this); }
    public override string TypeDescription { get { return "Structural Result2dOptions"; } }
    public override string TypeName { get { return "StrResult2dOptions"; } }
  }
}
