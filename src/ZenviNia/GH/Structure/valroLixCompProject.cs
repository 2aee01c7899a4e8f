namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Components that act on the whole model: settings, filters, import.
    /// </summary>
    public abstract class valroLixCompProject : valroLixComp
    {
        public valroLixCompProject(string sName, string sAbbreviation, string sDescription)
            : base(sName, sAbbreviation, sDescription, valroLix.mGHCat, valroLix.mGHSubCat + "Project") { }
    }
}
