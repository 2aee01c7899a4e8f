/*
 * Declares three interfaces, two exposing an integer ID and one a material name.
 */
using ZenviNia.Structure;
using Rhino.Geometry;

namespace ZenviNia.GH.Structure
{
    public interface IGH_ComboCandidate
    {
        int ID { get; }
    }

    public interface IGH_StructMaterial
    {
        string Name { get; }
    }
    public interface IGH_MovingLoadDefine
    {
        int ID { get; }
    }
}
