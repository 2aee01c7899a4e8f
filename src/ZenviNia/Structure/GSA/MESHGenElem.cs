/*
 * Lists generated mesh element kinds; QUAD4 is the default value.
 */
using Rhino.Geometry;
using Rhino.UI.Controls;
using Newtonsoft.Json.Linq;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.Structure.GSA
{
    public enum MESHGenElem { QUAD4, QUAD8, QUAD9 };
}
