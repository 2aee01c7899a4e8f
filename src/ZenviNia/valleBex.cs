using System.Drawing;
using System.Globalization;

namespace ZenviNia
{
    /// <summary>
    /// The same number formats and messages as ggBasic, plus the contour colour scale.
    /// </summary>
    internal static class valleBex
    {
        internal static NumberFormatInfo ni { get { return ggBasic.ni; } }
        internal static NumberFormatInfo niDOT { get { return ggBasic.niDOT; } }
        internal static void printMessage(string message) { ggBasic.printMessage(message); }
        /// <summary>Colour of a contour parameter: 0 red through green to 1 blue.</summary>
        internal static Color contourColour(double t)
        {
            t = System.Math.Max(0, System.Math.Min(1, t));
            int r = (int)(255 * System.Math.Max(0, 1 - 2 * t)), b = (int)(255 * System.Math.Max(0, 2 * t - 1));
            return Color.FromArgb(r, 255 - r - b, b);
        }
    }
}
