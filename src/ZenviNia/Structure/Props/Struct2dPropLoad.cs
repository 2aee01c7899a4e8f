namespace ZenviNia.Structure.Props
{
    /// <summary> Load panel property: how a panel's load is carried to its supports. </summary>
    public class Struct2dPropLoad
    {
        public enum SUPPORTPATTERN { NONE, ONE_WAY, TWO_WAY }
    }
}
