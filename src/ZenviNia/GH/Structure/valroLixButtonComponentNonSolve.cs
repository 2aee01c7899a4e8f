namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Button component that runs no analysis (result databases); the button works as in the solver.
    /// </summary>
    public abstract class valroLixButtonComponentNonSolve : valroLixButtonComponentSolveBase
    {
        public valroLixButtonComponentNonSolve(string sName, string sAbbreviation, string sDescription, string sCategory, string sSubCategory)
            : base(sName, sAbbreviation, sDescription, sCategory, sSubCategory) { }
    }
}
