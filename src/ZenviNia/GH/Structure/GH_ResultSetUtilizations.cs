/*
 * Wraps a ResultSetUtilization as Grasshopper goo with its own TypeName and TypeDescription
 * labels. It is not among the types GH_ResultsExtract.convert wraps.
 */
using Grasshopper.Kernel;
using ZenviNia.Structure;
using ZenviNia.Structure.Results;

namespace ZenviNia.GH.Structure
{
  public class GH_ResultSetUtilizations : GH_GG_Goo<ResultSetUtilization>
  {
    /// <summary>
    /// The parameterless constructor supplies a new ResultSetUtilization as the starting value.
    /// </summary>
    public GH_ResultSetUtilizations() : base(new ResultSetUtilization()) { }
    public GH_ResultSetUtilizations(ResultSetUtilization a) : base(a) { }
    public GH_ResultSetUtilizations(GH_ResultSetUtilizations a) : base(a.Value) { }
    public override Grasshopper.Kernel.Types.IGH_Goo Duplicate() { return new GH_ResultSetUtilizations(this); }
    public override string TypeDescription { get { return "Structural ResultSetUtilizations"; } }
    public override string TypeName { get { return "StrResultSetModalUtilizations"; } }
  }
}
