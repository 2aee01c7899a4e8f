/*
 * Lists fabrication codes; Hot_Rolled is first and so the default value.
 */
using Rhino.Geometry;

using ZenviNia.Structure.SpaceGass;
namespace ZenviNia.Structure.SpaceGass
{
    public enum FabricationCode { Hot_Rolled, Stress_Relieved, Lightly_Welded, Heavily_Welded, Cold_Formed, Cold_Formed_and_Stress_Relieved }
}
