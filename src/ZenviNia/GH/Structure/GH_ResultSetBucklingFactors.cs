/*
 * Wraps a ResultSetBucklingFactors as Grasshopper goo so buckling load factor results can flow
 * through component wires, and gives them the type name and description Grasshopper displays.
 */
using Grasshopper.Kernel;
using ZenviNia.Structure;
using ZenviNia.Structure.Results;

namespace ZenviNia.GH.Structure
{
  public class GH_ResultSetBucklingFactors : GH_GG_Goo<ResultSetBucklingFactors>
  {
    /// <summary>
    /// Starting from a new ResultSetBucklingFactors keeps a default-built wrapper from holding
    /// null.
    /// </summary>
    public GH_ResultSetBucklingFactors() : base(new ResultSetBucklingFactors()) { }
    public GH_ResultSetBucklingFactors(ResultSetBucklingFactors a) : base(a) { }
    public GH_ResultSetBucklingFactors(GH_ResultSetBucklingFactors a) : base(a.Value) { }
    public override Grasshopper.Kernel.Types.IGH_Goo Duplicate() { return new GH_ResultSetBucklingFactors(this); }
    public override string TypeDescription { get { return "Structural Result Set Buckling Load Factors"; } }
    public override string TypeName { get { return "StrResultSetBucklingLoadFactors"; } }
  }
}
