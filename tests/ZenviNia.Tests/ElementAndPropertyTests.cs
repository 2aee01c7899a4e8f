/*
 * Checks the structural core without a document: section properties parsed from profile text
 * against hand formulas, list definitions expanded into ids, member and restraint rows parsed from
 * text, member orientation planes, and a faceted Brep meshed around extra points. Each test that
 * needs a model calls Host.Init and builds its own StructureAnalysisModel, so no model carries
 * over between tests. Record keys and letters come from StringTable, so the rows parse only when
 * those entries match what the parsers expect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;
using Xunit;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.SpaceGass;
using ZenviNia.Structure.StructLists;

namespace ZenviNia.Tests
{
    public class ElementAndPropertyTests
    {
        /// <summary>
        /// Relative check within 1e-9 of the expected magnitude, so an expected 0 demands an exact
        /// 0; a failure shows the actual value in round-trip form.
        /// </summary>
        static void Rel(double expected, double actual) { Assert.True(Math.Abs(actual - expected) <= 1e-9 * Math.Abs(expected), actual.ToString("R")); }
        /// <summary>
        /// Absolute check on the length of the difference vector, which suits unit axes whose
        /// components can be 0.
        /// </summary>
        static void Near(Vector3d expected, Vector3d actual) { Assert.True((actual - expected).Length < 1e-9, actual.ToString()); }

        [Fact]
        public void ISectionFromProfileTextMatchesHandValues()
        {
            // D 300, B 150, Tw 10, Tf 20 mm, as allocateSection reads a profile text.
            var p = Assert.IsType<StructIProperties>(StructBaseProperties.Parse("I 0.3 0.15 0.01 0.02 0"));
            // Hand values: A = 2·B·Tf + (D − 2Tf)·Tw = 0.006 + 0.0026; Iyy = (B·D³ − (B − Tw)(D −
            // 2Tf)³)/12 = (0.00405 − 0.00246064)/12; Izz = (2·Tf·B³ + (D − 2Tf)·Tw³)/12; It =
            // (2·B·Tf³ + (D − 2Tf)·Tw³)/3 = 2.66e-6/3.
            Rel(0.0086, p.A);
            Rel(1.3244666666666667e-4, p.Iyy);
            Rel(1.1271666666666667e-5, p.Izz);
            Rel(8.8666666666666667e-7, p.It);
            Rel(0.075, p.iy);
            Rel(0.15, p.iz);
            Rel(p.A, StructBaseProperties.Parse(p.Title).A);
        }

        [Fact]
        public void CircularHollowSectionMatchesHandValues()
        {
            // D 200, T 10 mm.
            var p = Assert.IsType<StructCHSProperties>(StructBaseProperties.Parse("Pipe CHS 0.2x0.01"));
            // Outer diameter 0.2 and inner 0.18 give A = π/4·(0.04 − 0.0324) and I = π/64·(0.2⁴ −
            // 0.18⁴) = π/64·0.00055024.
            Rel(0.005969026041820609, p.A);
            Rel(2.7009842839238237e-5, p.Iyy);
            Rel(p.Iyy, p.Izz);
            // The torsion constant of a closed circle equals its polar moment, the sum of the two
            // equal bending moments.
            Rel(2 * p.Iyy, p.It);
            // A CHS text without a thickness yields null rather than a section.
            Assert.Null(StructBaseProperties.Parse("CHS 0.2"));
        }

        [Fact]
        public void ListsExpandRangesAndNamedListsOnce()
        {
            Host.Init();
            var m = new StructureAnalysisModel(0.001);
            StructureArray<StructList> lists = m.Collections.Lists;
            // As allocateList builds a list after its licence check.
            var cols = new StructList(1, "Columns", StructListType.MEMBER, string.Join(StringTable.GetString(23685), new[] { 5, 1, 2, 3 }), m);
            cols.Initialize();
            // Initialize sorts the ids and folds consecutive runs into ranges, so 1, 2, 3 becomes
            // 1-3.
            Assert.Equal("1-3,5", cols.ListDefinition);
            lists.Add(cols);
            // The quoted name matches the list Columns despite the different case, and commas,
            // spaces and semicolons all separate entries; the trailing 2 is already in Columns, so
            // it appears only once.
            var all = new StructList(2, "All", StructListType.MEMBER, "\"columns\",7 9-10;2", m);
            lists.Add(all);
            Assert.Equal(new List<int> { 1, 2, 3, 5, 7, 9, 10 }, all.ExpandIds(lists));
            Assert.Equal("1-3,5,7,9-10", all.getListText());
            // This list names itself, so expansion has to stop instead of recursing; plain ids
            // after the named lists keep their written order, which puts 4 last.
            lists.Add(new StructList(3, "Loop", StructListType.MEMBER, "\"Loop\",\"All\",4", m));
            Assert.Equal(new List<int> { 1, 2, 3, 5, 7, 9, 10, 4 }, lists[3].ExpandIds(lists));
            m.Collections.Members.Add(new Member(2, 1, 1, 2));
            m.Collections.Members.Add(new Member(4, 1, 1, 2));
            // Of the ids in All, only 2 has a member in the model; member 4 exists but is not in
            // the list.
            Assert.Equal(new[] { 2 }, all.GetElementObjects().Select(o => o.ID));
        }

        [Fact]
        public void MemberRecordGivesNodesTypeAxisAndEndReleases()
        {
            Host.Init();
            var m = new StructureAnalysisModel(0.001);
            string key = StringTable.GetString(4536);
            // Fields after the key are read as: id 7, rotation 15, orientation node 0, an axis
            // code from the string table, type letter T, nodes 1 and 2, property 3, material 4,
            // then the start and end release strings.
            Member mem = Member.Parse(key + ",7,15,0," + StringTable.GetString(7842) + ",T,1,2,3,4,RFFFFR,FFFRRR,1.5,2.5", m);
            Assert.Equal(7, mem.ID);
            Assert.Equal(new[] { 1, 2 }, mem.mNodes);
            Assert.Equal(3, mem.mProperty);
            Assert.Equal(4, mem.mMaterial);
            Assert.Equal(15, mem.mRotation);
            Assert.Equal(Vector3d.ZAxis, mem.mNormal);
            Assert.Equal(Member.STRUCTELEMTYPE.TensionOnly2, mem.ElementType);
            Assert.Equal("RFFFFR", mem.mReleases[0].ToString());
            Assert.Equal("FFFRRR", mem.mReleases[1].ToString());
            // Written back in the order they are read: x, y, z, xx, yy, zz.
            m.Collections.AddMember(mem);
            string r = StringTable.GetString(57376), f = StringTable.GetString(57567);
            // ToString writes both release strings using string-table letters in place of R and F,
            // joined by another string-table entry.
            Assert.Contains(r + f + f + f + f + r + StringTable.GetString(7889) + f + f + f + r + r + r, mem.ToString());
            // The third field, 5, becomes the orientation node; a different axis code gives −Z,
            // and type letter Q gives Normal2.
            mem = Member.Parse(key + ",8,0,5," + StringTable.GetString(7809) + ",Q,2,3,1,1,FFFFFF,FFFFFF", m);
            Assert.Equal(Member.STRUCTELEMTYPE.Normal2, mem.ElementType);
            Assert.Equal(-Vector3d.ZAxis, mem.mNormal);
            Assert.Equal(5, mem.mOrientationNode);
            // Without the leading key the row is not a member record, so Parse returns null.
            Assert.Null(Member.Parse("8,0,5,Z,N,2,3,1,1,FFFFFF,FFFFFF", m));
        }

        [Fact]
        public void RestraintRowsGiveFixedFreedomsAndSpringStiffness()
        {
            Host.Init();
            var m = new StructureAnalysisModel(0.001);
            m.cModelSG.addNode(new StructNode(3, Point3d.Origin));
            m.cModelSG.addNode(new StructNode(4, new Point3d(1, 0, 0)));
            // Blank lines and a string-table header frame the rows. Node 9 is not in the model,
            // and node 4 is fully released.
            var lines = new List<string> { "", StringTable.GetString(32503), "3,ffsRRR,0,0,0,0,0,2.5,0,0,0", "9,FFFFFF", "4,RRRRRR", "" };
            var output = new List<string>();
            // The import still succeeds even though one row names a missing node.
            Assert.True(m.ImportLines(lines, StructObj.STATUS.ACTIVE, false, ref output));
            StructNode n = m.Collections.Nodes[3];
            // Lower-case f counts as fixed. The s freedom is a spring, so it reads as released,
            // and its stiffness is taken from the numbers after the code.
            Assert.Equal("FFRRRR", n.Restraint.ToString());
            Assert.Equal(2.5, n.Support.Z);
            Assert.Equal(0, n.Support.X);
            Assert.True(n.IsRestrained());
            n = m.Collections.Nodes[4];
            // A fully released row leaves the node unrestrained, with no Support object at all.
            Assert.False(n.IsRestrained());
            Assert.Null(n.Support);
        }

        [Fact]
        public void OrientationPlaneFollowsDefaultDirectionNodeAndAngle()
        {
            Host.Init();
            var m = new StructureAnalysisModel(0.001);
            ModelCollections c = m.Collections;
            // Each node is added with id 0. The members below refer to them as nodes 1 to 4, in
            // insertion order.
            foreach (Point3d p in new[] { Point3d.Origin, new Point3d(10, 0, 0), new Point3d(0, 0, 5), new Point3d(5, 4, 0) })
                c.AddNode(new StructNode(0, p));
            var ex = Assert.Throws<Exception>(() => valroLixUtil.allocateBeam(new StructElem.StructCurveElemAtts(), 1, 1, 2, Point3d.Unset, Point3d.Unset, null, 4, Point3d.Unset, 0));
            Assert.EndsWith(StringTable.GetString(31305) + ProductInfo.ProductName, ex.Message);
            // What allocateBeam goes on to do: members between numbered nodes.
            var beam = new Member(1, 1, 1, 2);
            c.AddMember(beam);
            Plane pl = beam.OrientationPlane();
            Near(Vector3d.XAxis, pl.XAxis);
            Near(Vector3d.ZAxis, pl.ZAxis);
            // Rotating by 90 degrees about the member axis turns the Z axis onto −Y.
            beam.OrientationAngle = 90;
            Near(-Vector3d.YAxis, beam.OrientationPlane().ZAxis);
            var column = new Member(2, 1, 1, 3);
            c.AddMember(column);
            // For a vertical member, world Z is parallel to the axis, so the plane's Z axis falls
            // back to world X.
            Near(Vector3d.XAxis, column.OrientationPlane().ZAxis);
            // Node 4 at (5,4,0) lies off the beam on the +Y side, so the Z axis points towards it.
            var toNode = new Member(3, 1, 1, 2) { mOrientNode = 4 };
            c.AddMember(toNode);
            Near(Vector3d.YAxis, toNode.OrientationPlane().ZAxis);
            // RotationAngle reports the angle that matches the orientation node, and setting it as
            // OrientationAngle reproduces the same plane.
            var byAngle = new Member(4, 1, 1, 2) { OrientationAngle = toNode.RotationAngle };
            c.AddMember(byAngle);
            Near(Vector3d.YAxis, byAngle.OrientationPlane().ZAxis);
            // Both ends on node 1 give a zero-length member, whose plane is reported invalid
            // rather than throwing.
            var zero = new Member(5, 1, 1, 1);
            c.AddMember(zero);
            Assert.False(zero.OrientationPlane().IsValid);
        }

        [Fact]
        public void BrepMeshTakesThePointsEdgeLengthAndOptions()
        {
            Host.Init();
            var ex = Assert.Throws<Exception>(() => valroLixUtil.MeshFacetedBrep(1, null, new StructElem.StructFiniteElemAtts(), new List<Point3d>(), 500, out _, true));
            Assert.EndsWith(StringTable.GetString(24561) + ProductInfo.ProductName, ex.Message);
            // What MeshFacetedBrep does after its licence check: a 2000 mm square, size 500, a point off the
            // grid and one 10 mm from the grid vertex at the centre.
            Brep square = Brep.CreatePlanarBreps(new PolylineCurve(new[] { new Point3d(0, 0, 0), new Point3d(2000, 0, 0), new Point3d(2000, 2000, 0), new Point3d(0, 2000, 0), new Point3d(0, 0, 0) }), 0.01)[0];
            var points = new List<Point3d> { new Point3d(900, 1150, 0), new Point3d(1010, 1000, 0) };
            foreach (bool meshDominant in new[] { true, false })
            {
                string log = "";
                // With a tolerance of 50, the second point lies only 10 from the centre grid
                // vertex and competes with it. The first point is at least 100 from every grid
                // line, so it is added as an extra vertex.
                Mesh m = MeshUtility.CreateMeshFromFacetedBrep(square, points, 500, new MeshUtility.MeshOptions(0.01) { EdgeCoincidenceTolerance = 50, AllowNewVertices = true, MeshDominantOverPoints = meshDominant }, ref log);
                Func<Point3d, bool> vertexAt = p => m.Vertices.Any(v => ((Point3d)v).DistanceTo(p) < 1e-6);
                // 16 along the sides, 9 inside and the point off the grid; 2 x 26 - 16 - 2 triangles.
                Assert.Equal(26, m.Vertices.Count);
                Assert.True(vertexAt(points[0]));
                // MeshDominantOverPoints decides which of the two close positions survives: the
                // grid vertex when true, the supplied point when false. Either way only one is
                // kept, so the count stays 26.
                Assert.Equal(meshDominant, vertexAt(new Point3d(1000, 1000, 0)));
                Assert.Equal(!meshDominant, vertexAt(points[1]));
                Assert.Equal(34, m.Faces.Count);
            }
        }
    }
}
