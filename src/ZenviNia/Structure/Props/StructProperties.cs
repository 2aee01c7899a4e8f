/*
 * Lists section insertion points and area functions; their defaults are DEFAULT and SLAB, the
 * first members.
 */
using Rhino.Geometry;
using Rhino.Geometry.Collections;
using Rhino;
using ZenviNia.Structure.SpaceGass;

namespace ZenviNia.Structure.Props
{
    public enum InsertPoint { DEFAULT, CENTROID, TOPLEFT, TOPMID, TOPRIGHT, MIDLEFT, MID, MIDRIGHT, BOTLEFT, BOTMID, BOTRIGHT };

    public enum AreaFunction { SLAB, WALL, SHEET, Other}
}
