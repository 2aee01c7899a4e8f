/*
 * Exposes the AxisReference enum as a Grasshopper parameter type, identified in saved files by its
 * fixed ComponentGuid.
 */
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.GH.Structure
{
  public class ParamAxisReference : ggEnumParam<AxisReference>
  {
    public ParamAxisReference() : base() { }
    public override System.Guid ComponentGuid { get { return new System.Guid("{1ce7d964-57f9-43e2-b4bb-c53531362468}"); } }
  }
}
