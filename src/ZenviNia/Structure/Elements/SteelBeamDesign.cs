namespace ZenviNia.Structure.Elements
{
    /// <summary>
    /// Numbered steel design definition of a group of members.
    /// </summary>
    public class SteelBeamDesign : StructObj
    {
        public SteelBeamDesign() { }
        public SteelBeamDesign(int id, string name) : base(id, name) { }
    }
}
