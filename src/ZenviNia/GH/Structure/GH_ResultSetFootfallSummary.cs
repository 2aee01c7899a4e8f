/*
 * Wraps a ResultSetFootfallSummary as Grasshopper goo. Duplicate creates a new wrapper around the
 * source's Value through the copy constructor.
 */
using Grasshopper.Kernel;
using ZenviNia.Structure;
using ZenviNia.Structure.Results;
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
  public class GH_ResultSetFootfallSummary : GH_GG_Goo<ZenviNia.Structure.Results.ResultSetFootfallSummary>
  {
    public GH_ResultSetFootfallSummary() : base(new ResultSetFootfallSummary()) { }
    public GH_ResultSetFootfallSummary(ResultSetFootfallSummary a) : base(a) { }
    public GH_ResultSetFootfallSummary(GH_ResultSetFootfallSummary a) : base(a.Value) { }
    public override IGH_Goo Duplicate() { return new GH_ResultSetFootfallSummary(this); }
    public override string TypeDescription { get { return "Structural Result Set Footfall Summary"; } }
    /// <summary>
    /// TypeName is the short label Grasshopper shows for this data type, kept apart from the longer
    /// TypeDescription.
    /// </summary>
    public override string TypeName { get { return "StrResultSetFootfall Summary"; } }
  }
}
