using Rhino;
using Rhino.DocObjects;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Layer helpers.
    /// </summary>
    internal static class LayerTools
    {
        /// <summary>Deletes every document object on the layer; returns how many.</summary>
        internal static int deleteModelObjects(StructureAnalysisModel model, Layer layer, RhinoDoc doc)
        {
            int n = 0;
            if (doc == null || layer == null) return 0;
            foreach (RhinoObject o in new System.Collections.Generic.List<RhinoObject>(doc.Objects))
                if (o.Attributes.LayerIndex == layer.Index && doc.Objects.Delete(o, true)) n++;
            return n;
        }
    }
}
