using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using ZenviNia.Structure;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Node goo; besides its ID it casts to its position in CAD units.
    /// </summary>
    public class GH_Node : GH_GG_Goo<IStructNode>
    {
        public GH_Node() { }
        public GH_Node(IStructNode v) : base(v) { }
        public override IGH_Goo Duplicate() { return new GH_Node(Value); }
        public override string TypeDescription { get { return "Structural Node"; } }
        public override string TypeName { get { return "Node"; } }
        public override bool CastTo<Q>(ref Q target)
        {
            if (Value != null && typeof(Q).IsAssignableFrom(typeof(Point3d)))
            {
                target = (Q)(object)Value.Point;
                return true;
            }
            if (Value != null && typeof(Q).IsAssignableFrom(typeof(GH_Point)))
            {
                target = (Q)(object)new GH_Point(Value.Point);
                return true;
            }
            return base.CastTo(ref target);
        }
    }
}
