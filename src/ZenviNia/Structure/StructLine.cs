/*
 * Holds a numbered line as an array of node numbers and draws it into a Rhino document as one line
 * between its first two nodes. Drawing looks the nodes up in the line's own model, or else in the
 * active model, and replaces any object drawn earlier.
 */
using Rhino;
using Rhino.DocObjects;
using Rhino.Geometry;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Numbered line between two nodes, drawn as a centre line on the model's polyline layer.
    /// </summary>
    public class StructLine : StructObj, IStructLine
    {
        /// <summary>
        /// Empty until set; a line with fewer than two ids is never drawn.
        /// </summary>
        internal int[] mNodeIds = new int[0];
        internal StructLine(int id) : base(id, "") { }
        /// <summary>
        /// The id array is cloned, so the copy and the source never share node edits.
        /// </summary>
        internal StructLine(StructLine l) : base(l) { mNodeIds = (int[])l.mNodeIds.Clone(); }
        internal StructLine(IStructLine l) : base(l as StructObj)
        {
            mID = l.ID;
            if (l is StructLine) mNodeIds = (int[])((StructLine)l).mNodeIds.Clone();
        }
        /// <summary>
        /// True when the line ends at node n.
        /// </summary>
        internal bool HasNode(int n) { return System.Array.IndexOf(mNodeIds, n) >= 0; }
        internal bool AddToDocument(RhinoDoc doc)
        {
            StructureAnalysisModel m = ModelContext ?? valroLixUtil.ActiveModel;
            // Only the first two ids are used; a missing node stops here, before the old drawing
            // is deleted.
            if (mNodeIds.Length < 2 || m.Collections.Nodes[mNodeIds[0]] == null || m.Collections.Nodes[mNodeIds[1]] == null)
                return false;
            // Deletes the earlier object, so a redraw leaves a single copy.
            if (Guid != System.Guid.Empty)
                doc.Objects.Delete(Guid, true);
            Line l = new Line(m.Collections.Nodes[mNodeIds[0]].RhinoPosition, m.Collections.Nodes[mNodeIds[1]].RhinoPosition);
            l.Transform(GGRhino.GGRhino.mXformToCAD);
            ObjectAttributes atts = doc.CreateDefaultAttributes();
            // Falls back to layer 0 when no centreline layer exists.
            atts.LayerIndex = StructureModel.LayerManager.centrelineLayer?.LayerIndex ?? 0;
            if (mObjectColour != System.Drawing.Color.Empty) { atts.ColorSource = ObjectColorSource.ColorFromObject; atts.ObjectColor = mObjectColour; }
            TagAttributes(atts);
            Guid = doc.Objects.AddLine(l, atts);
            return true;
        }
        internal void _drawCentrelines(RhinoDoc doc) { AddToDocument(doc); }
        public override string ToString()
        {
            return mID.ToString() + "," + string.Join(",", mNodeIds);
        }
    }
}
