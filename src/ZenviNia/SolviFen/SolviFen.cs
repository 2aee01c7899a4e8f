using Rhino;
using Rhino.DocObjects;
using Rhino.Geometry;

namespace ZenviNia.SolviFen
{
    /// <summary>
    /// CAD scale statics (the values of GGRhino) and layer helpers.
    /// </summary>
    internal static class SolviFen
    {
        internal static double mScaleToCAD { get { return GGRhino.GGRhino.mScaleToCAD; } }
        internal static double mScaleFromCAD { get { return GGRhino.GGRhino.mScaleFromCAD; } }
        internal static Transform mXformToCAD { get { return GGRhino.GGRhino.mXformToCAD; } }

        /// <summary>Sub-layer of parent with that name; added when missing and create is set.</summary>
        internal static Layer findLayer(RhinoDoc doc, string name, Layer parent, bool create)
        {
            foreach (Layer l in doc.Layers)
                if (!l.IsDeleted && l.Name == name && (parent == null || l.ParentLayerId == parent.Id))
                    return l;
            if (!create)
                return null;
            Layer nl = new Layer() { Name = name };
            if (parent != null) nl.ParentLayerId = parent.Id;
            return doc.Layers[doc.Layers.Add(nl)];
        }
        /// <summary>Makes the contour sub-layers from first to last under layer.</summary>
        internal static void contourSubLayers(RhinoDoc doc, Layer layer, bool create, int first, int last)
        {
            for (int i = first; i <= last; i++)
                findLayer(doc, i.ToString(), layer, create);
        }
    }
}
