using Rhino;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Area (load or mesh region) outline; nothing of it is drawn yet.
    /// </summary>
    public class StructArea : StructObj
    {
        internal bool _drawCentrelines(RhinoDoc doc) { return false; }
        internal bool _draw3D(RhinoDoc doc) { return false; }
    }
}
