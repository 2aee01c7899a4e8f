/*
 * Enumerates the Cartesian axes X, Y and Z, in that order.
 */
namespace ZenviNia.Structure
{
    public enum CARTAXIS { X, Y, Z }
}
