namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Components that create nodes, elements and lists.
    /// </summary>
    public abstract class valroLixCompStructureElement : valroLixComp
    {
        public valroLixCompStructureElement(string sName, string sAbbreviation, string sDescription)
            : base(sName, sAbbreviation, sDescription, valroLix.mGHCat, valroLix.mGHSubCat + "Elem") { }
    }
}
