using System.Collections.Generic;
using System.Linq;
using Rhino;
using Rhino.DocObjects;
using Rhino.Geometry;
using Xunit;
using ZenviNia.Structure;
using ZenviNia.Structure.SpaceGass;

namespace ZenviNia.Tests
{
    public class NodeGeometryTests
    {
        static void Near(Point3d expected, Point3d actual) { Assert.True(expected.DistanceTo(actual) < 1e-9, actual.ToString()); }

        [Fact]
        public void NodeRecordIsReadAndScaledToMetres()
        {
            Host.Init();
            var m = new StructureAnalysisModel(0.001);
            string key = StringTable.GetString(29031);
            // Coordinates are scaled by 0.001: 1000, -2500 and 300 become 1, -2.5 and 0.3 m.
            StructNode n = StructNode.Parse(m, key + ",7,1000,-2500,300", 0.001);
            Assert.Equal(7, n.ID);
            Near(new Point3d(1, -2.5, 0.3), n.RhinoPosition);
            // The keyword matches in any case, and missing coordinates give the origin.
            Assert.Equal(Point3d.Origin, StructNode.Parse(m, key.ToLower() + ",8").RhinoPosition);
            // A record needs both the keyword and an ID, otherwise Parse returns null.
            Assert.Null(StructNode.Parse(m, "7,1000,-2500,300"));
            Assert.Null(StructNode.Parse(m, key));
        }

        [Fact]
        public void AllocatedNodeTakesDocumentPointAndToleranceIntoMetres()
        {
            RhinoDoc doc = Host.Init();
            Assert.Equal(UnitSystem.Millimeters, doc.ModelUnitSystem);
            var m = new StructureAnalysisModel(0.001);
            var atts = new StructNodeAttributes(System.Drawing.Color.Empty, new StructNodeRestraint(true, true, true, false, false, false), null, "Base", 0, 1);
            // Point stays in document millimetres, while RhinoPosition is in metres.
            StructNode a = valroLixUtil.allocateNode(new Point3d(1000, 2000, 3000), atts, 1, 2, true, m);
            Near(new Point3d(1, 2, 3), a.RhinoPosition);
            Near(new Point3d(1000, 2000, 3000), a.Point);
            Assert.Equal("Base", a.Name);
            // Each of the six flags prints F when set and R when clear.
            Assert.Equal("FFFRRR", a.Restraint.ToString());
            // 1.5 mm apart merges within 2 mm, 3 mm apart does not; the default 0.5 mm applies when tol is 0.
            Assert.Same(a, valroLixUtil.allocateNode(new Point3d(1001.5, 2000, 3000), null, 1, 2, true, m));
            // Sequence counts the allocations that landed on this node.
            Assert.Equal(2, a.Sequence);
            Assert.NotSame(a, valroLixUtil.allocateNode(new Point3d(1003, 2000, 3000), null, 1, 2, true, m));
            Assert.Same(a, valroLixUtil.allocateNode(new Point3d(1000.4, 2000, 3000), null, 1, 0, true, m));
            // 0.6 mm is beyond the default 0.5 mm, so a new node takes number 3, since 2 was taken
            // above.
            Assert.Equal(3, valroLixUtil.allocateNode(new Point3d(1000.6, 2000, 3000), null, 1, 0, true, m).ID);
        }

        [Fact]
        public void DrawnNodeMovesWithItsModelPosition()
        {
            RhinoDoc doc = Host.Init();
            var m = new StructureAnalysisModel(0.001);
            // The layer manager is set up before AddToDocument, so the node is drawn on nodeLayer.
            StructureModel.LayerManager.Initialize(doc, m, true, false);
            var n = new StructNode(4, new Point3d(1, 2, 3));
            n.AddToDocument(doc);
            var drawn = (PointObject)doc.Objects.Find(n.Guid);
            Near(new Point3d(1000, 2000, 3000), drawn.PointGeometry.Location);
            Assert.Equal(StructureModel.LayerManager.nodeLayer.Index, drawn.Attributes.LayerIndex);
            // Moving the node moves its existing drawn point, now at 1500, 2000, 2000 mm, and adds
            // no second one.
            n.RhinoPosition = new Point3d(1, 2, 3) + new Vector3d(0.5, 0, -1);
            Near(new Point3d(1500, 2000, 2000), ((PointObject)doc.Objects.Find(n.Guid)).PointGeometry.Location);
            Assert.Single(doc.Objects.OfType<PointObject>());
        }

        [Fact]
        public void ImportWithPendingRecalcTurnsNodesAndMembersFromYUpToZUp()
        {
            Host.Init();
            // With pendingRecalc, even an import of one empty line turns existing objects from
            // Y-up to Z-up. Each (x, y, z) becomes (x, -z, y), so (1, 2, 3) becomes (1, -3, 2).
            var m = new StructureAnalysisModel(0.001) { pendingRecalc = true };
            m.cModelSG.addNode(new StructNode(1, new Point3d(1, 2, 3)) { Restraint = new StructNodeRestraint(false, true, false, false, true, false), Support = new StructNodeSupport(1, 2, 3, 4, 5, 6) });
            m.cModelSG.addNode(new StructNode(2, new Point3d(1, 5, 3)));
            var mem = new Member(1, 1, 1, 2) { OrientationVector = Vector3d.ZAxis };
            m.cModelSG.addMember(mem);
            var output = new List<string>();
            Assert.True(m.ImportLines(new List<string> { "" }, StructObj.STATUS.ACTIVE, false, ref output));
            StructNode n = m.Collections.Nodes[1];
            Assert.Equal(new Point3d(1, -3, 2), n.RhinoPosition);
            // Restraint flags and support values swap their Y and Z components. The flags read
            // RFRRFR before the turn.
            Assert.Equal("RRFRRF", n.Restraint.ToString());
            Assert.Equal(new[] { 1.0, 3, 2, 4, 6, 5 }, new[] { n.Support.X, n.Support.Y, n.Support.Z, n.Support.XX, n.Support.YY, n.Support.ZZ });
            // The orientation turns with the nodes: (0, 0, 1) becomes (0, -1, 0). The member now
            // runs from (1, -3, 2) to (1, -3, 5).
            Assert.Equal(new Vector3d(0, -1, 0), mem.OrientationVector);
            Assert.Equal(new Vector3d(0, 0, 3), mem.AxisLine().Direction);
        }
    }
}
