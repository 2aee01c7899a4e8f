namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Components that set up design tasks, filed with the solver.
    /// </summary>
    public abstract class valroLixCompStructureDesign : valroLixComp
    {
        public valroLixCompStructureDesign(string sName, string sAbbreviation, string sDescription)
            : base(sName, sAbbreviation, sDescription, valroLix.mGHCat, valroLix.mGHSubCat + "Solver") { }
    }
}
