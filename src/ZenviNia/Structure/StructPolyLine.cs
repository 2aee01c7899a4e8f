using Rhino;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Polyline of the model; nothing of it is drawn yet.
    /// </summary>
    public class StructPolyLine : StructObj
    {
        internal bool _drawCentrelines(RhinoDoc doc, int layerIndex) { return false; }
    }
}
