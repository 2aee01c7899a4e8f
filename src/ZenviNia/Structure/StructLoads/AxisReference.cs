/*
 * Names load axis references; the aliases share values, so GLOBAL and Global parse to
 * GLOBAL_INCLINED.
 */
using Rhino.Geometry;

namespace ZenviNia.Structure.StructLoads
{
    public enum AxisReference { LOCAL, GLOBAL_PROJECTED, GLOBAL_INCLINED, GLOBAL = GLOBAL_INCLINED, Global = GLOBAL_INCLINED, local = LOCAL, Local = LOCAL, Project = GLOBAL_PROJECTED }
}
