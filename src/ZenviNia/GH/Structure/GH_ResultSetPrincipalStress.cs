/*
 * Wraps a ResultSet2dElementsPrincipalStress as Grasshopper goo. GH_ResultsExtract.convert tests
 * for it after ResultSet2dElements and ResultSetNode, so an object that matches an earlier test is
 * wrapped as that type instead.
 */
using Grasshopper.Kernel;
using ZenviNia.Structure;
using ZenviNia.Structure.Results;

namespace ZenviNia.GH.Structure
{
  public class GH_ResultSetPrincipalStress : GH_GG_Goo<ResultSet2dElementsPrincipalStress>
  {
    public GH_ResultSetPrincipalStress() : base(new ResultSet2dElementsPrincipalStress()) { }
    public GH_ResultSetPrincipalStress(ResultSet2dElementsPrincipalStress a) : base(a) { }
    /// <summary>
    /// Duplicate uses this constructor to rebuild the wrapper from the source's Value.
    /// </summary>
    public GH_ResultSetPrincipalStress(GH_ResultSetPrincipalStress a) : base(a.Value) { }
    public override Grasshopper.Kernel.Types.IGH_Goo Duplicate() { return new GH_ResultSetPrincipalStress(this); }
    public override string TypeDescription { get { return "Structural ResultSetPrincipalStress"; } }
    public override string TypeName { get { return "StrResultSetPrincipalStress"; } }
  }
}
