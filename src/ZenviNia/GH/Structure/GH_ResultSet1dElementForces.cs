/*
 * Wraps a ResultSet1dElementForces as Grasshopper goo so beam force results can pass between
 * components. GH_ResultsExtract.convert builds this wrapper whenever it meets such a result.
 */
using Grasshopper.Kernel;
using ZenviNia.Structure;
using ZenviNia.Structure.Results;
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
  public class GH_ResultSet1dElementForces : GH_GG_Goo<ResultSet1dElementForces>
  {
    public GH_ResultSet1dElementForces() : base(new ResultSet1dElementForces()) { }
    public GH_ResultSet1dElementForces(ResultSet1dElementForces a) : base(a) { }
    /// <summary>
    /// Duplicate goes through this constructor, which hands the source wrapper's Value to the base.
    /// </summary>
    public GH_ResultSet1dElementForces(GH_ResultSet1dElementForces a) : base(a.Value) { }
    public override Grasshopper.Kernel.Types.IGH_Goo Duplicate() { return new GH_ResultSet1dElementForces(this); }
    public override string TypeDescription { get { return "Structural Result Beam Forces"; } }
    public override string TypeName { get { return "StrResultBeamForces"; } }
  }
}
