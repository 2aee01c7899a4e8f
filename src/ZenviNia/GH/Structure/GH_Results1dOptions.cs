/*
 * Wraps a Results1DOption as Grasshopper goo so 1d result options can be passed along component
 * wires. Duplicate builds a fresh wrapper from the source's Value.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure;
using ZenviNia.Structure.Results;
using Rhino.Geometry;

namespace ZenviNia.GH.Structure
{
  public class GH_Results1dOptions : GH_GG_Goo<Results1DOption>
  {
    /// <summary>
    /// Defaults to a newly constructed Results1DOption rather than no value.
    /// </summary>
    public GH_Results1dOptions() : base(new Results1DOption()) { }
    public GH_Results1dOptions(Results1DOption a) : base(a) { }
    public GH_Results1dOptions(GH_Results1dOptions a) : base(a.Value) { }
    public override IGH_Goo Duplicate() { return new GH_Results1dOptions(this); }
    public override string TypeDescription { get { return "Structural Result1dOptions"; } }
    public override string TypeName { get { return "StrResult1dOptions"; } }
  }
}
