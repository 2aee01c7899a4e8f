using Rhino.Geometry;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Named axis system of the model.
    /// </summary>
    public class StructAxis : StructObj
    {
        internal STRUCTAXISTYPE mType;
        internal Plane mPlane;
        public StructAxis(int id, string name, STRUCTAXISTYPE type, Plane plane) : base(id, name) { mType = type; mPlane = plane; }
    }
}
