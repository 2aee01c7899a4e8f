/*
 * Names in-plane directions; BOTH is zero, so it is the default.
 */
using Rhino.Geometry;

using ZenviNia.Structure.SpaceGass;
using ZenviNia.Structure.Props;

namespace ZenviNia.Structure.StructLoads
{
    public enum DIRECTION2d { BOTH, X, Y }
}
