namespace ZenviNia.Structure
{
    /// <summary>
    /// Numbered model object.
    /// </summary>
    public interface IStructObj
    {
        int ID { get; }
    }
}
