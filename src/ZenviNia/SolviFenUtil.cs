using System.Collections.Generic;

namespace ZenviNia
{
    /// <summary>
    /// Application settings and the hybrid (contour) mesh display.
    /// </summary>
    internal class SolviFenUtil
    {
        /// <summary>Display of the result mesh; redraws can be paused while the model is redrawn.</summary>
        internal class HybridMesh
        {
            internal bool mPauseRedraw;
            internal bool mShown;
            internal void clearMesh() { mShown = false; }
            internal void redrawMesh(bool redraw) { mShown = true; if (redraw) Rhino.RhinoDoc.ActiveDoc?.Views.Redraw(); }
        }
        internal static readonly SolviFenUtil Instance = new SolviFenUtil();
        internal HybridMesh mGrHybridMesh = new HybridMesh();
        internal Dictionary<string, double> mSettings = new Dictionary<string, double>();
        /// <summary>Value of a numeric setting, or def when it was never set.</summary>
        internal double GetSetting(string name, double def)
        {
            double v;
            return name != null && mSettings.TryGetValue(name, out v) ? v : def;
        }
    }
}
