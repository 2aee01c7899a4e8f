/*
 * Lists restraint codes by single letter; F is the default.
 */
using ZenviNia.Structure.SpaceGass;
namespace ZenviNia.Structure.SpaceGass
{
    public enum SGRESTRAINTTYPE { F, P, L, R, S, U, C, I};
}
