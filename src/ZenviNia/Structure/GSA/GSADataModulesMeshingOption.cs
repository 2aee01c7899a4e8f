/*
 * Lists meshing choices and mesh generation switches; every YES/NO switch defaults to YES, its
 * first member.
 */
using Rhino.Geometry;
using Newtonsoft.Json.Linq;

namespace ZenviNia.Structure.GSA
{
    /// <summary>
    /// UNDEF is last here, so a default MESHINGOPTION is SIMPLE, not UNDEF.
    /// </summary>
    public enum MESHINGOPTION
    {
        SIMPLE,
        QUAD_BUILD,
        UNDEF
    }
    public enum MESHGENCAD { YES, NO }
    public enum MESHGENBANDWIDTH { YES, NO }
    public enum MESHGENMEMB { YES, NO }
    public enum MESHGENOFFSET { YES, NO }
    public enum MESHGENDENSITY { FINE, DENSE, SPARSE }
    public enum MESHGENSPEED { FAST, RIGOROUS }
    public enum MESHGENSS { YES, NO }
    public enum MESHGENSTEP { CONSTANT, LINEAR }
}
