namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Attribute components for nodes, filed with the other attributes.
    /// </summary>
    public abstract class valroLixCompStructureAttributePoint : valroLixCompStructureAttribute
    {
        public valroLixCompStructureAttributePoint(string sName, string sAbbreviation, string sDescription) : base(sName, sAbbreviation, sDescription) { }
    }
}
