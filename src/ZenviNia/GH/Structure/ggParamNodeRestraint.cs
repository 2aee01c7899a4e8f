/*
 * A persistent Grasshopper parameter holding node restraints, with a context-menu item that embeds
 * a NodeRestraintUI editor. Building the menu fills the editor and takes a snapshot of the current
 * data in m_old_options. Return replaces the data with the editor's value; Escape or Cancel
 * restores the snapshot; closing the drop-down empties the snapshot. Both key paths expire the
 * solution so downstream components recompute.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Grasshopper.Kernel;
using Grasshopper.GUI;
using Grasshopper.GUI.Canvas;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;

using ZenviNia.Structure;

namespace ZenviNia.GH.Structure
{
	public class ggParamNodeRestraint : GH_PersistentParam<GH_NodeRestraint>
	{
		#region Fields
		/// <summary>
		/// Holds the data as it was when the menu opened, so that Escape can restore it.
		/// </summary>
		protected List<GH_NodeRestraint> m_old_options = new List<GH_NodeRestraint>();
		#endregion

		public ggParamNodeRestraint() : base(new GH_InstanceDescription("Node Restraint", "R", "Restraint description for Structural Node", valroLix.mGHCat, valroLix.mGHSubCat + "Attributes")) { }
		public override Guid ComponentGuid { get { return new Guid("{78249a9d-cfe8-4357-a398-68ef73b20de4}"); } }
		protected override System.Drawing.Bitmap Icon
		{
			get { return ZenviNia.Properties.Resources.NodeRestraint; }
		}
		public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
		
		protected override ToolStripMenuItem Menu_CustomSingleValueItem()
		{
			ToolStripMenuItem item = new ToolStripMenuItem("Node Restraint");

			ZenviNia.Forms.NodeRestraintUI ui = new ZenviNia.Forms.NodeRestraintUI();
			// The editor is prefilled only when exactly one restraint is stored; with none or
			// several it shows a default restraint.
			if (PersistentData.DataCount == 1)
				ui.setArgs(PersistentData.get_FirstItem(true));
			else
				ui.setArgs(new GH_NodeRestraint());
			// The snapshot is rebuilt on each menu build from DuplicateNodeRestraint of every
			// stored item.
			m_old_options = new List<GH_NodeRestraint>();
			foreach (GH_NodeRestraint nr in PersistentData)
				m_old_options.Add(nr.DuplicateNodeRestraint());

			// Connects the key handler that applies or cancels the edit.
			GH_DocumentObject.Menu_AppendCustomItem(item.DropDown, ui, Menu_LoftOptionsKeyDown, true, 150, true);
			item.DropDownClosed += Menu_LoftOptionsClosed;
			return item;
		}

		protected void Menu_LoftOptionsClosed(object sender, EventArgs e)
		{
			// The snapshot is only needed while the drop-down is open.
			m_old_options.Clear();
		}

		/// <summary>
		/// The plural prompt always cancels; the singular prompt returns a default restraint
		/// without asking the user.
		/// </summary>
		protected override GH_GetterResult Prompt_Plural(ref List<GH_NodeRestraint> values) { return GH_GetterResult.cancel; }
		protected override GH_GetterResult Prompt_Singular(ref GH_NodeRestraint value) { value = new GH_NodeRestraint(); return GH_GetterResult.success; }
		protected void Menu_LoftOptionsKeyDown(GH_MenuCustomControl sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Return: //Accept
					{
						// Return discards all stored restraints and keeps just the one from the
						// editor.
						PersistentData.Clear();
						PersistentData.Append(((ZenviNia.Forms.NodeRestraintUI)sender.Control).getArgs());
						ExpireSolution(true);
						break;
					}
				case Keys.Escape: // Cancel
				case Keys.Cancel:
					{
						// Escape or Cancel puts back the snapshot taken when the menu was built.
						PersistentData.Clear();
						if (m_old_options != null)
							PersistentData.AppendRange(m_old_options);
						ExpireSolution(true);
						break;
					}
			}
		}
	}
}
