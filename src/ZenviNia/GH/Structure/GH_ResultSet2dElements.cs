/*
 * Wraps a ResultSet2dElements as Grasshopper goo. It is the first result type
 * GH_ResultsExtract.convert tests for after meshes.
 */
using Grasshopper.Kernel;
using ZenviNia.Structure;
using ZenviNia.Structure.Results;

namespace ZenviNia.GH.Structure
{
  public class GH_ResultSet2dElements : GH_GG_Goo<ResultSet2dElements>
  {
    public GH_ResultSet2dElements() : base(new ResultSet2dElements()) { }
    public GH_ResultSet2dElements(ResultSet2dElements a) : base(a) { }
    /// <summary>
    /// Copying passes the source's Value to the base, and Duplicate relies on this constructor to
    /// build its new wrapper.
    /// </summary>
    public GH_ResultSet2dElements(GH_ResultSet2dElements a) : base(a.Value) { }
    public override Grasshopper.Kernel.Types.IGH_Goo Duplicate() { return new GH_ResultSet2dElements(this); }
    public override string TypeDescription { get { return "Structural ResultSet2dElements"; } }
    public override string TypeName { get { return "StrResultSet2dElements"; } }
  }
}
