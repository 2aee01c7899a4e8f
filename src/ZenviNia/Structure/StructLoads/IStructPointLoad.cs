/*
 * Empty interface: implementing types gain no members, only a type to test against.
 */
namespace ZenviNia.Structure.StructLoads
{
    public interface IStructPointLoad
    {
    }
}
