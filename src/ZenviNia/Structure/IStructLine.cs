namespace ZenviNia.Structure
{
    /// <summary>
    /// A numbered line between two nodes.
    /// </summary>
    public interface IStructLine : IStructObj
    {
    }
}
