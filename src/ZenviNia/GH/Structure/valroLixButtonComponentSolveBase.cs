using System.Windows.Forms;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Solver component with a button (its menu item getButtonText()): a press solves once, and
    /// ButtonActivate reports it to that one solve.
    /// </summary>
    public abstract class valroLixButtonComponentSolveBase : valroLixSolveBase
    {
        bool mButton;
        public valroLixButtonComponentSolveBase(string sName, string sAbbreviation, string sDescription, string sCategory, string sSubCategory)
            : base(sName, sAbbreviation, sDescription, sCategory, sSubCategory) { }
        public virtual string getButtonText() { return Name; }
        public virtual string getButtonTextTwo() { return ""; }
        protected bool ButtonActivate() { return take(ref mButton); }
        protected static bool take(ref bool flag)
        {
            bool b = flag;
            flag = false;
            return b;
        }
        protected override void AppendAdditionalComponentMenuItems(ToolStripDropDown menu)
        {
            base.AppendAdditionalComponentMenuItems(menu);
            Menu_AppendItem(menu, getButtonText(), (s, e) => { mButton = true; ExpireSolution(true); });
        }
    }
}
