using Rhino;
using Rhino.DocObjects;

namespace ZenviNia.Structure
{
    /// <summary>
    /// The document layers the model is drawn on: the model layer and its sub-layers.
    /// </summary>
    public class StructureLayers
    {
        internal Layer modelLayer, nodeLayer, ElementLayer, centrelineLayer, polyLineLayer, existingLayer;
        internal bool updated, IsInitialized;

        internal void Initialize(RhinoDoc doc, StructureAnalysisModel model, bool create, bool clear)
        {
            refreshSubLayers(doc, model, create, clear);
            IsInitialized = doc != null;
        }
        /// <summary>Top level layer of that name, added when missing.</summary>
        internal Layer add(RhinoDoc doc, string name, bool visible) { return SolviFen.SolviFen.findLayer(doc, name, null, true); }
        /// <summary>Finds or makes the model layer and its node, element, centreline and polyline layers.</summary>
        internal void refreshSubLayers(RhinoDoc doc, StructureAnalysisModel model, bool create, bool clear)
        {
            if (doc == null) return;
            existingLayer = doc.Layers.FindName(StructureAnalysisModel.LayerName);
            modelLayer = add(doc, StructureAnalysisModel.LayerName, true);
            nodeLayer = SolviFen.SolviFen.findLayer(doc, "Nodes", modelLayer, create);
            ElementLayer = SolviFen.SolviFen.findLayer(doc, "Elements", modelLayer, create);
            centrelineLayer = SolviFen.SolviFen.findLayer(doc, "Centrelines", modelLayer, create);
            polyLineLayer = SolviFen.SolviFen.findLayer(doc, "PolyLines", modelLayer, create);
            updated = true;
        }
    }
}
