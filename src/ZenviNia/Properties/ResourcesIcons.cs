/*
 * Each icon property builds a fresh blank 24x24 bitmap through blank() on every read, so nothing
 * is cached and each caller gets its own image.
 */
using System.Drawing;

namespace ZenviNia.Properties
{
    /// <summary>
    /// The component icons; the images are not in the tree, so each is a blank 24x24 placeholder.
    /// </summary>
    internal partial class Resources
    {
        /// <summary>
        /// Bitmap is disposable and each call returns a new instance, so a caller that keeps or
        /// disposes one does not affect any other read.
        /// </summary>
        static Bitmap blank() { return new Bitmap(24, 24); }
        internal static Bitmap TributoryLoad { get { return blank(); } }
        internal static Bitmap BeamAttribute { get { return blank(); } }
        internal static Bitmap NodeAttribute { get { return blank(); } }
        internal static Bitmap rhMaterial { get { return blank(); } }
        internal static Bitmap GWAExtract { get { return blank(); } }
        internal static Bitmap NodeRestraint { get { return blank(); } }
        internal static Bitmap rhCurve { get { return blank(); } }
        internal static Bitmap rhPoint { get { return blank(); } }
        internal static Bitmap ListCreate { get { return blank(); } }
        internal static Bitmap BakeStructure { get { return blank(); } }
        internal static Bitmap BeamRelease { get { return blank(); } }
    }
}
