namespace ZenviNia.Structure
{
    /// <summary>
    /// Horizontal grid plane at an elevation; a storey plane becomes a building storey.
    /// </summary>
    public class StructGridPlane : StructObj
    {
        internal double mElevation;
        internal int GroupId;
        internal bool IsStorey;
    }
}
