using System.Windows.Forms;

namespace ZenviNia.Structure
{
    /// <summary>
    /// IFC file helpers.
    /// </summary>
    internal static class UtilityIFC
    {
        /// <summary>Path picked in a save dialog; null when cancelled.</summary>
        internal static string SeekSavePath()
        {
            using (SaveFileDialog dlg = new SaveFileDialog() { Filter = "IFC (*.ifc)|*.ifc", DefaultExt = "ifc" })
                return dlg.ShowDialog() == DialogResult.OK ? dlg.FileName : null;
        }
    }
}
