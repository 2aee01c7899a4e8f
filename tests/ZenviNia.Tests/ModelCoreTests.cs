using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;
using Xunit;
using ZenviNia.Structure;
using ZenviNia.Structure.SpaceGass;

namespace ZenviNia.Tests
{
    public class ModelCoreTests
    {
        [Fact]
        public void RecordFieldsSplitAsTheReaderReadsThem()
        {
            // Spaces around fields are trimmed. Quotes and the commas inside them are kept, and
            // two commas in a row give an empty field.
            Assert.Equal(new List<string> { "1", "\"Dead, self\"", "", "2.5" }, TextFields.commaDelimitedSplit(" 1, \"Dead, self\",, 2.5 "));
            Assert.Equal("Dead, self", TextFields.dequoted(" \"Dead, self\" "));
            // Commas inside parentheses or quotes do not split a field.
            Assert.Equal(new List<string> { "(1,2,3)", "\"a,b\"", "4" }, TextFields.splitOutsideParentheses("(1,2,3),\"a,b\",4"));
            // Leading spaces, a minus sign and a bare leading point still count as data.
            Assert.True(TextFields.LineIsData("  -1.5,2") && TextFields.LineIsData(".5"));
            Assert.False(TextFields.LineIsData(StringTable.GetString(32493)));
            Assert.True(TextFields.LineEmpty(" \t"));
            // "\r\n" is one break but "\n\r" is two, which leaves an empty line between b and c.
            Assert.Equal(new List<string> { "a", "b", "", "c" }, TextFields.SplitLines("a\r\nb\n\rc"));
        }

        [Fact]
        public void UnitWordsGiveTheReadersFactorsToMetresNewtonsAndPascals()
        {
            // As ImportLines turns the units line into ScaleFactors.
            Assert.Equal(0.001, 1.0 / Units.factor_to_metre[(int)Units.find("mm", 0)], 12);
            Assert.Equal(0.3048, 1.0 / Units.factor_to_metre[(int)Units.find("FT", 0)], 12);
            // An unknown word falls back to metres.
            Assert.Equal(Units.Length.Metres, Units.find("furlong", 0));
            Assert.Equal(1000, 1.0 / Units.factor_from_newtons[(int)Units.findForce("KN", 0)], 9);
            Assert.Equal(4448.2216, 1.0 / Units.factor_from_newtons[(int)Units.findForce("kips", 0)], 6);
            Assert.Equal(1e6, 1.0 / Units.factor_from_pascal[(int)Units.findStress("MPa", 0)], 3);
            Assert.Equal(6894.757, 1.0 / Units.factor_from_pascal[(int)Units.findStress("psi", 0)], 6);
        }

        [Fact]
        public void RegistryNumbersLooksUpAndReleasesObjects()
        {
            Host.Init();
            var m = new StructureAnalysisModel(0.001);
            StructureArray<StructNode> nodes = m.Collections.Nodes;
            nodes.Add(new StructNode(3, new Point3d(3, 0, 0)));
            // ID 0 takes the lowest free number, 1, because 3 is already used.
            var a = new StructNode(0, "Base", new Point3d());
            nodes.Add(a);
            Assert.Equal(1, a.ID);
            Assert.Same(m, a.ModelContext);
            // NextId returns the lowest free number at or above its argument.
            Assert.Equal(2, nodes.NextId(1));
            Assert.Equal(4, nodes.NextId(3));
            // Names match regardless of case.
            Assert.Same(a, nodes.getByName("BASE"));
            Assert.Null(nodes.getByName("Top"));
            // Enumeration follows ID order, not the order objects were added, and Last is the
            // highest ID.
            Assert.Equal(new[] { 1, 3 }, nodes.Select(n => n.ID));
            Assert.Equal(3, nodes.Last);
            // A copy of the model holds the same objects under the same numbers; freeing in one leaves the other.
            var copy = new StructureAnalysisModel(m);
            // Releasing frees the number for reuse. A second release of the same number returns
            // false.
            Assert.True(nodes.Release(1, false));
            Assert.False(nodes.Release(1, false));
            Assert.Null(nodes.getByID(1));
            Assert.Equal(1, nodes.NextId(1));
            Assert.Equal(1, nodes.Count);
            Assert.Same(a, copy.Collections.Nodes[1]);
            // Collections.Nodes and arrNodeSG are one and the same array.
            Assert.Same(m.Collections.Nodes, m.cModelSG.arrNodeSG);
        }

        [Fact]
        public void NodesMergeWithTheNearestWithinToleranceOrTakeTheLowestFreeNumber()
        {
            Host.Init();
            ModelCollections c = new StructureAnalysisModel(0.01).Collections;
            int id = 5;
            StructNode n5 = c.FindOrAddNode(new Point3d(0, 0, 0), ref id, out bool added);
            Assert.True(added);
            Assert.Equal(5, id);
            id = 1;
            // 0.05 m from node 5 is beyond the 0.01 tolerance, so a new node takes the lowest free
            // number, 1.
            StructNode n1 = c.FindOrAddNode(new Point3d(0.05, 0, 0), ref id, out added);
            Assert.Equal(1, n1.ID);
            id = 1;
            // 0.042 lies 0.008 from n1, inside the tolerance, so n1 is returned and id is set to
            // its number.
            Assert.Same(n1, c.FindOrAddNode(new Point3d(0.042, 0, 0), ref id, out added));
            Assert.False(added);
            Assert.Equal(1, id);
            id = 1;
            // At tolerance 0.03 the point is 0.02 from n5 and 0.03 from n1. The nearer node, n5,
            // wins.
            Assert.Same(n5, c.AllocateNode(new Point3d(0.02, 0, 0), ref id, 0.03, out added));
            Assert.Equal(5, id);
            id = 1;
            // A negative tolerance never merges, even at n5's exact position. The new node takes
            // number 2.
            StructNode n2 = c.AllocateNode(new Point3d(0, 0, 0), ref id, -1, out added);
            Assert.True(added);
            Assert.Equal(2, n2.ID);
            Assert.Equal(3, c.Nodes.Count);
        }

        [Fact]
        public void MembersAreRecordedOnTheirNodesUntilRemoved()
        {
            Host.Init();
            var m = new StructureAnalysisModel(0.001);
            ModelCollections c = m.Collections;
            c.AddNode(new StructNode(0, new Point3d(0, 0, 0)));
            c.AddNode(new StructNode(0, new Point3d(4, 0, 0)));
            var mem = new Member(7, 1, 1, 2);
            c.AddMember(mem);
            Assert.Equal(new[] { 1, 2 }, c.Nodes.Select(n => n.ID));
            Assert.Equal(new List<int> { 7 }, c.Nodes[2].memberIds);
            Assert.Same(mem, c.Nodes[1].FindMember(2));
            Assert.Equal(4, mem.AxisLine().Length, 12);
            // Removing the member clears it from its nodes' lists, but the nodes themselves
            // remain.
            c.RemoveMember(mem, false);
            Assert.Empty(c.Nodes[1].memberIds);
            Assert.Null(c.Members[7]);
        }

        [Fact]
        public void NodeStaysWhileAnotherUserHoldsIt()
        {
            Host.Init();
            valroLixUtil.ActiveModel = new StructureAnalysisModel();
            ModelCollections c = valroLixUtil.ActiveModel.Collections;
            var atts = new StructNodeAttributes { Restraint = new StructNodeRestraint(true, true, true, false, false, false) };
            // Later allocations at the same position return this node and count one more user.
            StructNode fixedNode = valroLixUtil.allocateNode(new Point3d(0, 0, 0), atts, 1, 0, true);
            // What allocateBeam does after its licence check: a node at each end, counted, then the member.
            StructNode a = valroLixUtil.allocateNode(new Point3d(0, 0, 0), null, 1, 0, true), b = valroLixUtil.allocateNode(new Point3d(5000, 0, 0), null, 1, 0, true);
            Assert.Same(fixedNode, a);
            c.AddMember(new Member(7, 1, a.ID, b.ID));
            // Node b had no user but the member, so it goes with it. Node 1 is still held by
            // fixedNode's allocation and stays.
            valroLixUtil.releaseElement(7);
            Assert.Same(fixedNode, c.Nodes[1]);
            Assert.True(c.Nodes[1].IsRestrained());
            Assert.Null(c.Nodes[b.ID]);
            // This releases the last hold on node 1, leaving no nodes.
            valroLixUtil.releaseNode(1);
            Assert.Equal(0, c.Nodes.Count);
        }
    }
}
