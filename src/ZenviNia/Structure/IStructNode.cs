using Rhino.Geometry;

namespace ZenviNia.Structure
{
    /// <summary>
    /// A node as the components see it: number and position in document units.
    /// </summary>
    public interface IStructNode : IStructObj
    {
        Point3d Point { get; }
    }
}
