namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// The attribute base under the name most components use; same as valroLixCompStructureAttribute.
    /// </summary>
    public abstract class valroLixCompStructureAttributes : valroLixCompStructureAttribute
    {
        public valroLixCompStructureAttributes(string sName, string sAbbreviation, string sDescription) : base(sName, sAbbreviation, sDescription) { }
    }
}
