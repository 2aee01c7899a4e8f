using System.Globalization;
using System.Linq;

namespace ZenviNia
{
    /// <summary>
    /// Number formats and messages shared by the whole product.
    /// </summary>
    internal static class ggBasic
    {
        internal const double DEGREES_TO_RADIANS = System.Math.PI / 180;
        /// <summary>Dot decimal separator whatever the culture.</summary>
        internal static readonly NumberFormatInfo niDOT = CultureInfo.InvariantCulture.NumberFormat;
        /// <summary>The format numbers are read and written with now; the dot format unless set.</summary>
        internal static NumberFormatInfo NumberFormatInfo = niDOT;
        internal static NumberFormatInfo ni { get { return NumberFormatInfo; } }
        internal static NumberFormatInfo mNumberFormatting { get { return NumberFormatInfo; } }
        internal static bool mWarningsOLE = true;

        internal static void printMessage(string message) { Rhino.RhinoApp.WriteLine(message); }
        internal static void warningsOLE(bool on) { mWarningsOLE = on; }
        /// <summary>The text without its non-ASCII characters.</summary>
        internal static string ASCII(string s) { return new string((s ?? "").Where(c => c < 128).ToArray()); }
    }
}
