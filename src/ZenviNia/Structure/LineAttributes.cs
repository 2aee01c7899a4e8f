namespace ZenviNia.Structure
{
    /// <summary>
    /// Lowest numbers for generated lines and their nodes.
    /// </summary>
    public class LineAttributes
    {
        public int mLoID = 1, mLoNodeID = 1;
    }
}
