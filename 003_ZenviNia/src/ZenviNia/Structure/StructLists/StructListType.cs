using Rhino.Geometry;
using Rhino.Geometry.Collections;

using ZenviNia.Structure.Elements;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.StructLists;

namespace ZenviNia.Structure.StructLists
{
    /// <summary>
    /// NODE is first, so a default list kind is NODE.
    /// </summary>
    public enum StructListType { NODE, ELEMENT, MEMBER, CASE, LINE, AREA, REGION, SECTION, MATERIAL, Element, Node, Member, GlobalMember, FiniteElement, LoadCombination, DesignGroup, Section, Beam }
}
