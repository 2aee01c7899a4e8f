/*
 * Lists region types, tied-interface switches and step definitions; each defaults to its first
 * member.
 */
using Newtonsoft.Json.Linq;

using ZenviNia.Structure.Elements;

namespace ZenviNia.Structure.GSA
{
    public enum REGIONTYPE { UNDEF, GENERAL, TWOD_MESH, RIGID };
    public enum LINETIEDINT { YES, NO }
    public enum STEPDEFINITION { USE_REGION_STEP_SIZE, STEP_SIZE, NUM_SEGMENTS }
}
