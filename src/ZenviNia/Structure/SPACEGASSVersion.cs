/*
 * Lists SPACE GASS version choices as two enum members.
 */
namespace ZenviNia.Structure
{
    public enum SPACEGASSVersion { v14_20, _2018 }
}
