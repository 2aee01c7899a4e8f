using Rhino.Geometry;

namespace ZenviNia.Structure.Models
{
    /// <summary> Load intensity over a structure, read at a position. </summary>
    public abstract class TribLoadDefinition
    {
        public abstract double GetLoadforPosition(Point3d pt, double tol);
    }
}
