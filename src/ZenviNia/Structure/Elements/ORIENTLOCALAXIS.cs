/*
 * Names the two local axes; y is first, so it is the default.
 */
using Rhino.Geometry;

namespace ZenviNia.Structure.Elements
{
    public enum ORIENTLOCALAXIS { y, z }
}
