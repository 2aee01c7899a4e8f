namespace ZenviNia.Structure
{
    /// <summary>
    /// Model object with a position that can be merged with coincident ones (nodes).
    /// </summary>
    public class StructMergeableGeometry : StructObj
    {
        public StructMergeableGeometry() { }
        public StructMergeableGeometry(int id) : base(id, "") { }
        public StructMergeableGeometry(IStructObj o) : base(o as StructObj) { if (o != null && !(o is StructObj)) mID = o.ID; }
    }
}
