/*
 * Turns six boolean inputs into an element release value and offers a persistent parameter that
 * edits such a value through a drop-down control. ggBeamRelease passes the flags to
 * StructElementRelease in x, y, z, xx, yy, zz order, while ggBeamRelease_OBSOLETE swaps the y and
 * z pairs first and is otherwise alike. ggParamBeamRelease holds GH_ElemRelease values: opening
 * its custom menu records the current values, Return replaces them with what the control shows,
 * and Escape or Cancel puts the recorded ones back, each followed by a recompute.
 * ggParamBeamRelease_OBSOLETE repeats that parameter under another name and GUID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using Rhino.DocObjects;
using Rhino.Collections;
using Rhino.Geometry.Collections;

using ZenviNia.Structure;
using ZenviNia.SPACEGASS;

namespace ZenviNia.GH.Structure
{
    public class ggBeamRelease : valroLixCompStructureAttributes
    {
        public ggBeamRelease()
            : base(valroLix.mPref + valroLix.mLabelBeam + "Release", "R", valroLix.mLabelBeam + " Release") { }

        /// <summary>
        /// Fourth exposure section of the toolbar panel.
        /// </summary>
        public override Grasshopper.Kernel.GH_Exposure Exposure { get { return Grasshopper.Kernel.GH_Exposure.quarternary; } }
        /// <summary>
        /// Six toggles, translations x, y, z then rotations xx, yy, zz, each defaulting to false.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("Release x", "x", "Release x Direction", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Release y", "y", "Release y Direction", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Release z", "z", "Release z Direction", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Release xx", "xx", "Release xx Direction", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Release yy", "yy", "Release yy Direction", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Release zz", "zz", "Release zz Direction", GH_ParamAccess.item, false);
            IGH_Param p2 = pManager[0], p3 = pManager[1], p4 = pManager[2], p5 = pManager[3];
            // All six are optional, so an unconnected input simply stays at its false default.
            pManager[4].Optional = pManager[5].Optional = p5.Optional = p4.Optional = p3.Optional = p2.Optional = true;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Release", "R", valroLix.mLabelBeam + "Element Release", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Starting every flag at false means a missing value leaves that direction unreleased.
            bool rx = false, ry = false, rz = false, rxx = false, ryy = false, rzz = false;
            DA.GetData(0, ref rx);
            DA.GetData(1, ref ry);
            DA.GetData(2, ref rz);
            DA.GetData(3, ref rxx);
            DA.GetData(4, ref ryy);
            DA.GetData(5, ref rzz);
            GH_ElemRelease rel = new GH_ElemRelease();
            // Flags go in input order; for example, setting only y to true gives
            // StructElementRelease(false, true, false, false, false, false).
            rel.Value = new ZenviNia.Structure.Elements.StructElementRelease(rx, ry, rz, rxx, ryy, rzz);
            // One release per solve; the output is an item, not a list.
            DA.SetData(0, rel);
        }
        public override bool IsBakeCapable { get { return false; } }
        public override Guid ComponentGuid
        {
            get { return new Guid("{FF026E3D-C388-4C16-A63B-826ADED3862A}"); }
        }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mBeamRel; } }
    }

    /// <summary>
    /// Hidden from the toolbar; builds the same kind of release as ggBeamRelease but with the y and
    /// z pairs exchanged.
    /// </summary>
    public class ggBeamRelease_OBSOLETE : valroLixCompStructureAttributes
    {
        public ggBeamRelease_OBSOLETE()
            : base(valroLix.mPref + valroLix.mLabelBeam + "Release", "R", valroLix.mLabelBeam + " Release, OBSOLETE, Y and Z axis not consistent with SPACE GASS") { }

        public override Grasshopper.Kernel.GH_Exposure Exposure { get { return Grasshopper.Kernel.GH_Exposure.hidden; } }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddBooleanParameter("Release x", "x", "Release x Direction", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Release y", "y", "Release y Direction", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Release z", "z", "Release z Direction", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Release xx", "xx", "Release xx Direction", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Release yy", "yy", "Release yy Direction", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Release zz", "zz", "Release zz Direction", GH_ParamAccess.item, false);
            IGH_Param p2 = pManager[0], p3 = pManager[1], p4 = pManager[2], p5 = pManager[3];
            pManager[4].Optional = pManager[5].Optional = p5.Optional = p4.Optional = p3.Optional = p2.Optional = true;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Release", "R", valroLix.mLabelBeam + "Element Release", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool rx = false, ry = false, rz = false, rxx = false, ryy = false, rzz = false;
            DA.GetData(0, ref rx);
            DA.GetData(1, ref ry);
            DA.GetData(2, ref rz);
            DA.GetData(3, ref rxx);
            DA.GetData(4, ref ryy);
            DA.GetData(5, ref rzz);
            GH_ElemRelease rel = new GH_ElemRelease();
            // Here y trades places with z, and yy with zz; setting only y to true gives
            // StructElementRelease(false, false, true, false, false, false), the same as setting z
            // alone in ggBeamRelease.
            rel.Value = new ZenviNia.Structure.Elements.StructElementRelease(rx, rz, ry, rxx, rzz, ryy);
            DA.SetData(0, rel);
        }
        public override bool IsBakeCapable { get { return false; } }
        public override Guid ComponentGuid
        {
            get { return new Guid("{1b454d5b-b7dd-4a1a-a348-f1ac4ee2ef50}"); }
        }
        protected override System.Drawing.Bitmap Icon { get { return valroLix.mBeamRel; } }
    }

    /// <summary>
    /// Hidden persistent parameter whose stored GH_ElemRelease is set through a BeamReleaseUI
    /// control in its context menu.
    /// </summary>
    public class ggParamBeamRelease : GH_PersistentParam<GH_ElemRelease>
    {
        /// <summary>
        /// Values stored when the menu opened, kept so that Escape or Cancel can put them back.
        /// </summary>
        protected List<GH_ElemRelease> m_old_options = new List<GH_ElemRelease>();

        public ggParamBeamRelease()
          : base(new GH_InstanceDescription("Beam Release", "BR", "End Release for Structural Beam obsolete", valroLix.mGHCat, valroLix.mGHSubCat))
        { }

        public override Guid ComponentGuid
        {
            get { return new Guid("{0CCE9047-F43D-41D9-AF14-024107B32337}"); }
        }

        protected override System.Drawing.Bitmap Icon
        {
            get { return valroLix.mBeamRel; }
        }
        public override GH_Exposure Exposure
        {
            get { return Grasshopper.Kernel.GH_Exposure.hidden; }
        }
        protected override ToolStripMenuItem Menu_CustomSingleValueItem()
        {
            ToolStripMenuItem tsmi = new ToolStripMenuItem("Beam Release");
            BeamReleaseUI ui = new BeamReleaseUI();
            // The control shows the stored release only when exactly one value is held; with none
            // or several, it starts from a new GH_ElemRelease.
            if (base.PersistentData.DataCount == 1)
                ui.setArgs(base.PersistentData.get_FirstItem(true));
            else
                ui.setArgs(new GH_ElemRelease());
            // A fresh list is built each time the menu opens, filled with the result of
            // DuplicateElemRelease for every stored value.
            m_old_options = new List<GH_ElemRelease>();
            foreach (GH_ElemRelease o in base.PersistentData)
                m_old_options.Add(o.DuplicateElemRelease());
            // Key presses in the hosted control go to Menu_LoftOptionsKeyDown, which is where any
            // change is committed or undone.
            GH_DocumentObject.Menu_AppendCustomItem(tsmi.DropDown, ui, new Grasshopper.GUI.GH_MenuCustomControl.KeyDownEventHandler(Menu_LoftOptionsKeyDown), true, 150, true);
            // Closing the drop-down empties the recorded values.
            tsmi.DropDownClosed += Menu_LoftOptionsClosed;
            return tsmi;
        }
        protected void Menu_LoftOptionsClosed(object sender, EventArgs e)
        {
            m_old_options.Clear();
        }

        /// <summary>
        /// Accepts without touching values, so the plural prompt leaves the stored data as it was.
        /// </summary>
        protected override GH_GetterResult Prompt_Plural(ref List<GH_ElemRelease> values)
        {
            return GH_GetterResult.accept;
        }
        /// <summary>
        /// Hands back a new default release but returns cancel, so the singular prompt does not set
        /// a value.
        /// </summary>
        protected override GH_GetterResult Prompt_Singular(ref GH_ElemRelease value)
        {
            value = new GH_ElemRelease();
            return GH_GetterResult.cancel;
        }

        protected void Menu_LoftOptionsKeyDown(Grasshopper.GUI.GH_MenuCustomControl sender, KeyEventArgs e)
        {
            // Keys other than Return, Escape and Cancel do nothing.
            switch (e.KeyCode)
            {
                case Keys.Return:
                    // Old data is cleared before appending, so after Return the parameter holds
                    // exactly the one release read from the control.
                    base.PersistentData.Clear();
                    // The cast relies on the control being the BeamReleaseUI added in
                    // Menu_CustomSingleValueItem.
                    BeamReleaseUI ctrl = (BeamReleaseUI)((object)sender.Control);

                    base.PersistentData.Append(ctrl.getArgs());
                    // Expiring the solution makes downstream components recompute with the new
                    // value.
                    base.ExpireSolution(true);
                    break;

                case Keys.Escape:
                case Keys.Cancel:
                    {
                        // Replaces whatever Return may have stored with the values recorded when
                        // the menu opened.
                        base.PersistentData.Clear();
                        if (m_old_options != null)
                            base.PersistentData.AppendRange(m_old_options);
                        base.ExpireSolution(true);
                        break;
                    }
            }
            return;
        }
    }

    /// <summary>
    /// Same behaviour as ggParamBeamRelease under a different name and GUID; no code in this class
    /// swaps axes.
    /// </summary>
    public class ggParamBeamRelease_OBSOLETE : GH_PersistentParam<GH_ElemRelease>
    {
        protected List<GH_ElemRelease> m_old_options = new List<GH_ElemRelease>();

        public ggParamBeamRelease_OBSOLETE()
          : base(new GH_InstanceDescription("Beam Release Obsolete", "BR", "End Release for Structural Beam obsolete, axis flipped", valroLix.mGHCat, valroLix.mGHSubCat))
        { }

        public override Guid ComponentGuid
        {
            get { return new Guid("{2d205687-4025-4a6b-a0bf-ef76c43e1658}"); }
        }

        protected override System.Drawing.Bitmap Icon
        {
            get { return valroLix.mBeamRel; }
        }
        public override GH_Exposure Exposure
        {
            get { return Grasshopper.Kernel.GH_Exposure.hidden; }
        }
        protected override ToolStripMenuItem Menu_CustomSingleValueItem()
        {
            ToolStripMenuItem tsmi = new ToolStripMenuItem("Beam Release");
            BeamReleaseUI ui = new BeamReleaseUI();
            // As in ggParamBeamRelease, exactly one stored value seeds the control; otherwise a
            // default release does.
            if (base.PersistentData.DataCount == 1)
                ui.setArgs(base.PersistentData.get_FirstItem(true));
            else
                ui.setArgs(new GH_ElemRelease());
            // Records the values held when this menu opens, for Escape or Cancel to restore.
            m_old_options = new List<GH_ElemRelease>();
            foreach (GH_ElemRelease o in base.PersistentData)
                m_old_options.Add(o.DuplicateElemRelease());
            GH_DocumentObject.Menu_AppendCustomItem(tsmi.DropDown, ui, new Grasshopper.GUI.GH_MenuCustomControl.KeyDownEventHandler(Menu_LoftOptionsKeyDown), true, 150, true);
            tsmi.DropDownClosed += Menu_LoftOptionsClosed;
            return tsmi;
        }
        protected void Menu_LoftOptionsClosed(object sender, EventArgs e)
        {
            m_old_options.Clear();
        }

        protected override GH_GetterResult Prompt_Plural(ref List<GH_ElemRelease> values)
        {
            return GH_GetterResult.accept;
        }
        protected override GH_GetterResult Prompt_Singular(ref GH_ElemRelease value)
        {
            value = new GH_ElemRelease();
            return GH_GetterResult.cancel;
        }

        protected void Menu_LoftOptionsKeyDown(Grasshopper.GUI.GH_MenuCustomControl sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                // Return stores only the control's release and triggers a recompute.
                case Keys.Return:
                    base.PersistentData.Clear();
                    BeamReleaseUI ctrl = (BeamReleaseUI)((object)sender.Control);

                    base.PersistentData.Append(ctrl.getArgs());
                    base.ExpireSolution(true);
                    break;

                // Escape or Cancel puts back the values recorded when this menu opened.
                case Keys.Escape:
                case Keys.Cancel:
                    {
                        base.PersistentData.Clear();
                        if (m_old_options != null)
                            base.PersistentData.AppendRange(m_old_options);
                        base.ExpireSolution(true);
                        break;
                    }
            }
            return;
        }
    }
}
