/*
 * Lists GSA element types; BAR is first, so a default ELEMTYPE is BAR.
 */
using Newtonsoft.Json.Linq;

using ZenviNia.Structure.Elements;

namespace ZenviNia.Structure.GSA
{
    public enum ELEMTYPE { BAR, BEAM, CABLE, LINK, SPACER, STRUT, TIE, QUAD4, QUAD8, TRI3, TRI6, MASS, GROUND, SPRING, BRICK8, GRD_SPRING, DAMPER, AREA };
}
