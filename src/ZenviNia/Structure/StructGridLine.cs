/*
 * Keeps a named grid line between two points in model units and turns it into a Rhino curve, a
 * document object or an IFC grid axis.
 */
using Rhino;
using Rhino.Geometry;
using ZenviNia.Ifc;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Named grid line, held in model units.
    /// </summary>
    public class StructGridLine : StructObj
    {
        internal Point3d mStart, mEnd;
        /// <summary>The line, in document units when toCAD is set.</summary>
        internal Curve getCurve(bool toCAD)
        {
            // Invalid ends or zero length give null, which draw and ToIfcGridAxis both treat as
            // nothing to make.
            if (!mStart.IsValid || !mEnd.IsValid || mStart.DistanceTo(mEnd) <= 0) return null;
            Curve c = new LineCurve(mStart, mEnd);
            if (toCAD) c.Transform(GGRhino.GGRhino.mXformToCAD);
            return c;
        }
        internal bool draw(RhinoDoc doc)
        {
            Curve c = getCurve(true);
            if (doc == null || c == null) return false;
            Guid = doc.Objects.AddCurve(c, new Rhino.DocObjects.ObjectAttributes() { Name = mName });
            return true;
        }
        /// <summary>
        /// getCurve(false) only checks that the line is valid; the axis takes the model-unit
        /// points.
        /// </summary>
        internal IfcGridAxis ToIfcGridAxis(DatabaseIfc db) { return getCurve(false) == null ? null : new IfcGridAxis(db, mName, mStart, mEnd); }
    }
}
