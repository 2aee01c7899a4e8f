/*
 * Exposes the DIRECTION enum as a Grasshopper parameter, identified by the fixed ComponentGuid
 * below.
 */
using ZenviNia.Structure;

namespace ZenviNia.GH.Structure
{
  public class ParameterDirection : ggEnumParam<DIRECTION>
  {
    public ParameterDirection() : base() { }
    public override System.Guid ComponentGuid { get { return new System.Guid("{63419faa-3b05-4af5-a2a0-1957b20dd94f}"); } }
  }
}
