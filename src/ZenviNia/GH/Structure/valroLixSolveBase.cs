using Grasshopper.Kernel;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Solver component base; mEnabled is raised once an Enabled input was seen true.
    /// </summary>
    public abstract class valroLixSolveBase : GH_Component
    {
        internal bool mEnabled;
        public valroLixSolveBase(string sName, string sAbbreviation, string sDescription, string sCategory, string sSubCategory)
            : base(sName, sAbbreviation, sDescription, sCategory, sSubCategory) { }
    }
}
