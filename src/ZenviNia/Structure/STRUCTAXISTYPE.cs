/*
 * Axis system types; CART is the only member.
 */
namespace ZenviNia.Structure
{
    public enum STRUCTAXISTYPE { CART }
}
