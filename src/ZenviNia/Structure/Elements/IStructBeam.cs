using Rhino.Geometry;

namespace ZenviNia.Structure.Elements
{
    /// <summary>
    /// A beam element as the components see it: centre line, solid and orientation plane.
    /// </summary>
    public interface IStructBeam : IStructElement
    {
        Mesh MeshRep { get; }
        Curve Curve { get; }
        Brep GetBrep(bool capped);
        Plane OrientationPlane();
    }
}
