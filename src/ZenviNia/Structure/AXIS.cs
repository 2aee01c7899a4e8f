/*
 * Lists the three axes X, Y and Z as enumeration values.
 */
namespace ZenviNia.Structure
{
    public enum AXIS { X, Y, Z }
}
