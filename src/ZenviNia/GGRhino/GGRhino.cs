using Rhino;
using Rhino.Geometry;

namespace ZenviNia.GGRhino
{
    /// <summary>
    /// Scale between the document (CAD) units and the model's metres.
    /// </summary>
    internal static class GGRhino
    {
        /// <summary>Metres in one document unit; 1 without a document.</summary>
        internal static double GetScaleFromCAD()
        {
            RhinoDoc doc = RhinoDoc.ActiveDoc;
            return doc == null ? 1 : RhinoMath.UnitScale(doc.ModelUnitSystem, UnitSystem.Meters);
        }
        internal static double mScaleFromCAD { get { return GetScaleFromCAD(); } }
        internal static double mScaleToCAD { get { return 1 / GetScaleFromCAD(); } }
        internal static Transform mXformFromCAD { get { return Transform.Scale(Point3d.Origin, mScaleFromCAD); } }
        internal static Transform mXformToCAD { get { return Transform.Scale(Point3d.Origin, mScaleToCAD); } }
    }
}
