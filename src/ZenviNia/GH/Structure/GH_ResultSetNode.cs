/*
 * Holds two Grasshopper goo wrappers, one for ResultSetNode and one for ResultNodeMass.
 * GH_ResultsExtract.convert produces the ResultSetNode wrapper for node result sets. Each wrapper
 * duplicates itself through a copy constructor that passes the source's Value to the base.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure.Results;
using ZenviNia.Structure;
using Rhino.Geometry;

namespace ZenviNia.GH.Structure
{
  public class GH_ResultSetNode : GH_GG_Goo<ResultSetNode>
  {
    public GH_ResultSetNode() : base(new ResultSetNode()) { }
    public GH_ResultSetNode(ResultSetNode a) : base(a) { }
    public GH_ResultSetNode(GH_ResultSetNode a) : base(a.Value) { }
    public override IGH_Goo Duplicate() { return new GH_ResultSetNode(this); }
    public override string TypeDescription { get { return "Structural ResultSetNodeDisp"; } }
    public override string TypeName { get { return "StrResultSetNodeDisp"; } }
  }

  public class GH_ResultNodeMass : GH_GG_Goo<ResultNodeMass>
  {
    /// <summary>
    /// Unlike most wrappers here, the default value comes from a constructor that takes explicit
    /// arguments rather than a parameterless one.
    /// </summary>
    public GH_ResultNodeMass() : base(new ResultNodeMass(0, "")) { }
    public GH_ResultNodeMass(ResultNodeMass a) : base(a) { }
    public GH_ResultNodeMass(GH_ResultNodeMass a) : base(a.Value) { }
    public override IGH_Goo Duplicate() { return new GH_ResultNodeMass(this); }
    public override string TypeDescription { get { return "Structural ResultNodeMass"; } }
    public override string TypeName { get { return "StrResultNodeMass"; } }
  }
}
