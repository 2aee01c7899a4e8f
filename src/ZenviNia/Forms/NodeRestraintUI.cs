/*
 * Edits a node restraint with six check boxes in the fixed order X, Y, Z, XX, YY, ZZ. setArgs
 * copies a GH_NodeRestraint's flags into the boxes, and getArgs builds a new one from them.
 */
using System.Windows.Forms;
using ZenviNia.GH.Structure;
using ZenviNia.Structure;

namespace ZenviNia.Forms
{
    /// <summary>
    /// Menu control of the node restraint parameter: one check box per fixed direction.
    /// </summary>
    public class NodeRestraintUI : UserControl
    {
        CheckBox[] mChecks = new CheckBox[6];
        public NodeRestraintUI()
        {
            string[] names = { "X", "Y", "Z", "XX", "YY", "ZZ" };
            for (int i = 0; i < 6; i++)
                Controls.Add(mChecks[i] = new CheckBox() { Text = names[i], Left = i % 3 * 48, Top = i / 3 * 24, Width = 48 });
            Width = 150; Height = 48;
        }
        public void setArgs(GH_NodeRestraint r)
        {
            StructNodeRestraint v = r.Value;
            bool[] b = { v.X, v.Y, v.Z, v.XX, v.YY, v.ZZ };
            for (int i = 0; i < 6; i++)
                mChecks[i].Checked = b[i];
        }
        public GH_NodeRestraint getArgs()
        {
            return new GH_NodeRestraint(new StructNodeRestraint(mChecks[0].Checked, mChecks[1].Checked, mChecks[2].Checked, mChecks[3].Checked, mChecks[4].Checked, mChecks[5].Checked));
        }
    }
}
