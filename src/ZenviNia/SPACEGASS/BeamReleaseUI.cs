/*
 * Shows an element end release as six check boxes. setArgs copies a GH_ElemRelease value into the
 * boxes and getArgs builds a new value from them.
 */
using System.Windows.Forms;
using ZenviNia.GH.Structure;
using ZenviNia.Structure.Elements;

namespace ZenviNia.SPACEGASS
{
    /// <summary>
    /// Menu control of the beam release parameter: one check box per released direction.
    /// </summary>
    public class BeamReleaseUI : UserControl
    {
        CheckBox[] mChecks = new CheckBox[6];
        public BeamReleaseUI()
        {
            string[] names = { "x", "y", "z", "xx", "yy", "zz" };
            // Puts the boxes in two rows of three, 48 wide. For example, i=4 (yy) goes to Left 48
            // and Top 24.
            for (int i = 0; i < 6; i++)
                Controls.Add(mChecks[i] = new CheckBox() { Text = names[i], Left = i % 3 * 48, Top = i / 3 * 24, Width = 48 });
            Width = 150; Height = 48;
        }
        public void setArgs(GH_ElemRelease r)
        {
            StructElementRelease v = r.Value;
            // The order must match the names array and the release constructor's arguments,
            // because index i links each flag to its box.
            bool[] b = { v.x, v.y, v.z, v.xx, v.yy, v.zz };
            for (int i = 0; i < 6; i++)
                mChecks[i].Checked = b[i];
        }
        public GH_ElemRelease getArgs()
        {
            return new GH_ElemRelease(new StructElementRelease(mChecks[0].Checked, mChecks[1].Checked, mChecks[2].Checked, mChecks[3].Checked, mChecks[4].Checked, mChecks[5].Checked));
        }
    }
}
