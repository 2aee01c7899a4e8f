/*
 * Lists GSA area kinds; UNDEF is zero and so the default.
 */
using Newtonsoft.Json.Linq;
using Rhino.Geometry;

using ZenviNia.Structure.Elements;

namespace ZenviNia.Structure.GSA
{
    public enum AREATYPE { UNDEF, VOID, ONE_WAY, TWO_WAY, MULTI_WAY }
}
