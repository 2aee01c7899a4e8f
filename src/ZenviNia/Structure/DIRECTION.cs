/*
 * Enumerates the directions X, Y and Z, numbered zero to two.
 */
namespace ZenviNia.Structure
{
    public enum DIRECTION { X, Y, Z }
}
