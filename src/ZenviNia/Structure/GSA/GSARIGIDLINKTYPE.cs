/*
 * Lists GSA rigid link kinds; ALL is first and so the default.
 */
using Newtonsoft.Json.Linq;
using Rhino.Geometry;

using ZenviNia.Structure.Elements;

namespace ZenviNia.Structure.GSA
{
    public enum GSARIGIDLINKTYPE { ALL, XY, YZ, ZX, PIN, XY_PIN, YZ_PIN, ZX_PIN }
}
