using Rhino.Geometry;
using Rhino.Geometry.Collections;

using ZenviNia.Structure.Elements;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.StructLists;

namespace ZenviNia.Structure.StructLists
{
    /// <summary>
    /// NODE is first, so a default list kind is NODE. Member, the kind the thermal loads take beside
    /// Element, is the plate kind AREA.
    /// </summary>
    public enum StructListType { NODE, ELEMENT, MEMBER, CASE, LINE, AREA, REGION, SECTION, MATERIAL, Element = ELEMENT, Node = NODE, Member = AREA, GlobalMember = ELEMENT, FiniteElement = AREA, LoadCombination = CASE, DesignGroup = MEMBER, Section = SECTION, Beam = ELEMENT }
}
