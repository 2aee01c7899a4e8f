/*
 * Turns three user actions into one-shot flags that the solve reads: the inherited button, a
 * second menu item and Grasshopper's bake command. Each action sets its flag and expires the
 * solution; the solve then calls the matching Activate method, which returns the flag and clears
 * it, so each press counts once.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Rhino;
using Rhino.DocObjects;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Bake component: a second button (menu item getButtonTextTwo()), and Grasshopper's Bake
    /// command on the component, reported once by MenuActivate.
    /// </summary>
    public abstract class ggBakeAbstract : valroLixButtonComponentSolveBase
    {
        /// <summary>
        /// mButtonTwo is set by the second menu item and mMenu by BakeGeometry; the first take that
        /// reads either one clears it.
        /// </summary>
        bool mButtonTwo, mMenu;
        public ggBakeAbstract() : base(valroLix.mPref + "BakeModel", "ggBake", "Bake the structural model to " + ggPluginBasic.mStrModelType, valroLix.mGHCat, valroLix.mGHSubCat + "Solver") { }
        protected bool ButtonTwoActivate() { return take(ref mButtonTwo); }
        protected bool MenuActivate() { return take(ref mMenu); }
        protected override void AppendAdditionalComponentMenuItems(ToolStripDropDown menu)
        {
            base.AppendAdditionalComponentMenuItems(menu);
            Menu_AppendItem(menu, getButtonTextTwo(), (s, e) => { mButtonTwo = true; ExpireSolution(true); });
        }
        public override bool IsBakeCapable { get { return true; } }
        public override void BakeGeometry(RhinoDoc doc, ObjectAttributes att, List<Guid> obj_ids)
        {
            // No baking happens in this method; it only schedules a solve, so the bake itself
            // happens where the solve checks MenuActivate.
            mMenu = true;
            ExpireSolution(true);
        }
    }
}
