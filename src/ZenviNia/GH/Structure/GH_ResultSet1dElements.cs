/*
 * Wraps a ResultSet1dElements as Grasshopper goo. GH_ResultsExtract.convert picks this wrapper for
 * any ResultSet1dElements that the earlier type tests in its chain did not already claim.
 */
using Grasshopper.Kernel;
using ZenviNia.Structure;
using ZenviNia.Structure.Results;

namespace ZenviNia.GH.Structure
{
  public class GH_ResultSet1dElements : GH_GG_Goo<ResultSet1dElements>
  {
    /// <summary>
    /// The parameterless constructor starts from a freshly constructed ResultSet1dElements rather
    /// than a null value.
    /// </summary>
    public GH_ResultSet1dElements() : base(new ResultSet1dElements()) { }
    public GH_ResultSet1dElements(ResultSet1dElements a) : base(a) { }
    public GH_ResultSet1dElements(GH_ResultSet1dElements a) : base(a.Value) { }
    public override Grasshopper.Kernel.Types.IGH_Goo Duplicate() { return new GH_ResultSet1dElements(this); }
    public override string TypeDescription { get { return "Structural ResultSet1dElements"; } }
    public override string TypeName { get { return "StrResultSet1dElements"; } }
  }
}
