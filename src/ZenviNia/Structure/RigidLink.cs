namespace ZenviNia.Structure
{
    /// <summary>
    /// Rigid link between two nodes.
    /// </summary>
    public class RigidLink : StructObj
    {
        internal int mStartNodeIndex, mEndNodeIndex;
    }
}
