/*
 * Declares read-write beam attributes: name, group, end releases and offsets at ends A and B,
 * display color and a dummy flag.
 */
using Rhino;
using Rhino.Geometry;
using Rhino.Geometry.Collections;
using System.Drawing;

using ZenviNia.Structure.SpaceGass;

namespace ZenviNia.Structure.Elements
{
    public interface IStructBeamAtts
    {
        string Name { get; set; }
        int Group { get; set; }
        StructElementRelease ReleaseA { get; set; }
        StructElementRelease ReleaseB { get; set; }
        Vector3d OffsetA { get; set; }
        Vector3d OffsetB { get; set; }
        Color Color { get; set; }
        bool Dummy { get; set; }
    }
}
