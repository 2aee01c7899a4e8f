/*
 * Wraps an SGResultsSetUtilisationSummary as Grasshopper goo. GH_ResultsExtract.convert turns any
 * extracted item of that type into this wrapper, and Duplicate rebuilds it from the source's Value
 * through the copy constructor.
 */
using Grasshopper.Kernel;
using ZenviNia.Structure;
using ZenviNia.Structure.Results;
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
  public class GH_ResultSetSteelUtilisationSummary : GH_GG_Goo<SGResultsSetUtilisationSummary>
  {
    /// <summary>
    /// A default wrapper holds a freshly constructed summary rather than null.
    /// </summary>
    public GH_ResultSetSteelUtilisationSummary() : base(new SGResultsSetUtilisationSummary()) { }
    public GH_ResultSetSteelUtilisationSummary(SGResultsSetUtilisationSummary a) : base(a) { }
    public GH_ResultSetSteelUtilisationSummary(GH_ResultSetSteelUtilisationSummary a) : base(a.Value) { }
    public override IGH_Goo Duplicate() { return new GH_ResultSetSteelUtilisationSummary(this); }
    public override string TypeDescription { get { return "StructuralResultSetFrameUtilisationSummary"; } }
    public override string TypeName { get { return "StrResultSetFrameUtilisationSummary"; } }
  }
}
