/*
 * Drives the structural plugin's Grasshopper components outside a canvas and checks their outputs,
 * their runtime error messages and what they leave in the shared active model. Each test first
 * calls Start to swap in a fresh static model, because components read and write that one model.
 * Inputs are pushed as volatile data on a single branch, ComputeData runs the component, and the
 * Out and Errors helpers read the results back. Components are chained through AddSource so one
 * component's output feeds another's input. Several tests expect a licence error whose text is
 * built the same way as the Licence property.
 */
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using Xunit;
using ZenviNia.GH.Structure;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.Results;
using ZenviNia.Structure.SpaceGass;
using ZenviNia.Structure.StructLists;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.Tests
{
    public class ComponentTests
    {
        /// <summary>
        /// Every input value is placed on this one branch, so each input tree has a single branch.
        /// </summary>
        static readonly GH_Path P = new GH_Path(0);
        /// <summary>
        /// Text that licence errors are expected to contain: a string table entry followed by the
        /// product name.
        /// </summary>
        static string Licence { get { return StringTable.GetString(31305) + ProductInfo.ProductName; } }

        /// <summary>
        /// Runs Host.Init and then replaces the static ActiveModel, so model counts asserted in a
        /// test start from an empty model rather than one left by an earlier test.
        /// </summary>
        static void Start()
        {
            Host.Init();
            valroLixUtil.ActiveModel = new StructureAnalysisModel();
        }
        /// <summary>
        /// Flattens every branch of output i, skipping nulls because of AllData(true), then casts
        /// each item; the cast throws if an item is not a T.
        /// </summary>
        static List<T> Out<T>(GH_Component c, int i) { return c.Params.Output[i].VolatileData.AllData(true).Cast<T>().ToList(); }
        static IList<string> Errors(GH_Component c) { return c.RuntimeMessages(GH_RuntimeMessageLevel.Error); }
        /// <summary>
        /// Appends to input i rather than replacing, so a second Set on the same input needs
        /// ClearData first.
        /// </summary>
        static void Set(GH_Component c, int i, params object[] values) { c.Params.Input[i].AddVolatileDataList(P, values); }

        [Fact]
        public void NodeComponentMergesCloseNodesAboveLowestId()
        {
            Start();
            ggCreateOrFindNode c = new ggCreateOrFindNode();
            // The second point is 0.5 from the first, while the third is far from both.
            Set(c, 0, new Point3d(0, 0, 0), new Point3d(0.5, 0, 0), new Point3d(1000, 0, 0));
            // Input 4 takes the number the node ids are expected to start from.
            Set(c, 4, 5);
            c.ComputeData();
            Assert.Empty(Errors(c));
            List<GH_Node> nodes = Out<GH_Node>(c, 0);
            // The two close points are expected to share id 5, and the distant point gets the next
            // id, 6.
            Assert.Equal(new[] { 5, 5, 6 }, nodes.Select(n => n.Value.ID));
            // The point was given as (1000, 0, 0) but is stored as (1, 0, 0), a scale of 1/1000.
            Assert.Equal(new Point3d(1, 0, 0), ((StructNode)nodes[2].Value).mPoint);
            // Two distinct nodes, not three, are expected in the model after the merge.
            Assert.Equal(2, valroLixUtil.ActiveModel.Collections.Nodes.Count);
            Param_Point pts = new Param_Point();
            pts.AddSource(c.Params.Output[0]);
            pts.CollectData();
            // Casting the node output into a point parameter is expected to give back the input
            // value of 1000, not the stored 1.
            Assert.Equal(new Point3d(1000, 0, 0), ((GH_Point)pts.VolatileData.AllData(true).Last()).Value);
            c.ComputeData();
            // A second run is expected to find the existing nodes and reuse ids 5, 5 and 6 instead
            // of adding new ones.
            Assert.Equal(new[] { 5, 5, 6 }, Out<GH_Node>(c, 0).Select(n => n.Value.ID));
        }

        [Fact]
        public void NodeComponentChecksDirectionCode()
        {
            Start();
            ggCreateOrFindNode c = new ggCreateOrFindNode();
            Set(c, 0, new Point3d(0, 0, 0));
            // The direction code is given lowercase and with a leading space, and it is expected
            // back trimmed and uppercased.
            Set(c, 3, " bpnbbb");
            c.ComputeData();
            Assert.Equal("BPNBBB", ((StructNode)Out<GH_Node>(c, 0)[0].Value).DirectionCode);
            // Cleared first, because Set would otherwise append the new code after the old one.
            c.Params.Input[3].ClearData();
            Set(c, 3, "BBX");
            c.ComputeData();
            Assert.Equal(new[] { "Invalid direction string BBX" }, Errors(c));
            Assert.Empty(Out<GH_Node>(c, 0));
            // After the failed run the model is expected to hold no nodes, even though the first
            // run produced one.
            Assert.Equal(0, valroLixUtil.ActiveModel.Collections.Nodes.Count);
        }

        [Fact]
        public void RestraintComponentWiredIntoNodeComponent()
        {
            Start();
            ggNodeRestraint r = new ggNodeRestraint();
            Set(r, 0, true);
            Set(r, 2, true);
            // Inputs 0, 2 and 4 are expected to map to X, Z and YY.
            Set(r, 4, true);
            ggCreateOrFindNode c = new ggCreateOrFindNode();
            // The restraint component's output feeds input 1 of the node component.
            c.Params.Input[1].AddSource(r.Params.Output[0]);
            Set(c, 0, new Point3d(0, 0, 0));
            c.ComputeData();
            Assert.Empty(Errors(c));
            StructNodeRestraint nr = ((StructNode)Out<GH_Node>(c, 0)[0].Value).Restraint;
            Assert.Equal(new[] { true, false, true, false, true, false }, new[] { nr.X, nr.Y, nr.Z, nr.XX, nr.YY, nr.ZZ });
        }

        [Fact]
        public void ReleaseComponentsKeepOrSwapAxes()
        {
            Start();
            ggBeamRelease now = new ggBeamRelease();
            ggBeamRelease_OBSOLETE old = new ggBeamRelease_OBSOLETE();
            foreach (GH_Component c in new GH_Component[] { now, old })
            {
                // Both components get inputs 1 and 5 set, so their outputs can be compared axis by
                // axis.
                Set(c, 1, true);
                Set(c, 5, true);
                c.ComputeData();
                Assert.Empty(Errors(c));
            }
            StructElementRelease a = Out<GH_ElemRelease>(now, 0)[0].Value, b = Out<GH_ElemRelease>(old, 0)[0].Value;
            // In the current component, input 1 sets y and input 5 sets zz.
            Assert.Equal(new[] { false, true, false, false, false, true }, new[] { a.x, a.y, a.z, a.xx, a.yy, a.zz });
            // The obsolete component maps the same two inputs to z and yy, with the y and z axes
            // swapped.
            Assert.Equal(new[] { false, false, true, false, true, false }, new[] { b.x, b.y, b.z, b.xx, b.yy, b.zz });
        }

        [Fact]
        public void StaticTaskTakesTheTheoryMatrixAndLoadingThatItsAnalysisTypeNames()
        {
            Start();
            // Each old analysis type is paired with the text its solver task is expected to
            // contain when it is turned into a string.
            var expected = new Dictionary<SGAnalysisTask.SGANALYSISTYPEOLD, string>
            {
                { SGAnalysisTask.SGANALYSISTYPEOLD.P_DELTA_TENSION_COMPR_ONLY, "_SOL=P_DELTA_MAT=FIRST_ORDER_LOAD=EXCLUDED_" },
                { SGAnalysisTask.SGANALYSISTYPEOLD.P_DELTA_TENSION_COMPR_AND_LOAD, "_SOL=P_DELTA_MAT=FIRST_ORDER_LOAD=INCLUDED_" },
                { SGAnalysisTask.SGANALYSISTYPEOLD.P_DDELTA_GEO_STIFF_TENSION_COMPR_ONLY, "_SOL=P_DELTA_MAT=SECOND_ORDER_GEOMETRIC_STIFFNESS_LOAD=EXCLUDED_" },
            };
            foreach (var e in expected)
            {
                drariVoAnalysisTaskStaticSS_OBSOLETE t = new drariVoAnalysisTaskStaticSS_OBSOLETE();
                // Input 1 takes the analysis type as its integer value.
                Set(t, 1, (int)e.Key);
                t.ComputeData();
                Assert.Contains(e.Value, Out<GH_SolverTask>(t, 0)[0].Value.ToString());
            }
        }

        [Fact]
        public void CreateListSortsObjectsThenMeetsLicenceCheck()
        {
            Start();
            ggCreateOrFindNode n = new ggCreateOrFindNode();
            Set(n, 0, new Point3d(1000, 0, 0), new Point3d(0, 0, 0));
            // The ids are expected to start at 3.
            Set(n, 4, 3);
            drariVoCreateList l = new drariVoCreateList();
            l.Params.Input[0].AddSource(n.Params.Output[0]);
            // A restraint output is also wired into the list input, so the list receives an object
            // that is not a node.
            l.Params.Input[0].AddSource(new ggNodeRestraint().Params.Output[0]);
            Set(l, 1, "Supports");
            l.ComputeData();
            Assert.Empty(Out<IGH_Goo>(l, 0));
            IList<string> errors = Errors(l);
            // The first error is expected to list the ids 3 and 4 in ascending order, followed by
            // CR LF.
            Assert.Equal("3 4 \r\n", errors[0]);
            Assert.Contains(Licence, errors[1]);
            // Because of the licence error, no list output is produced and the model gains no
            // list.
            Assert.Equal(0, valroLixUtil.ActiveModel.Collections.Lists.Count);
        }

        [Fact]
        public void DecomposeListGivesIdNameTypeAndNodes()
        {
            Start();
            ggCreateOrFindNode n = new ggCreateOrFindNode();
            // With no start id given, these three nodes are expected to get ids 1, 2 and 3.
            Set(n, 0, new Point3d(0, 0, 0), new Point3d(1000, 0, 0), new Point3d(2000, 0, 0));
            n.ComputeData();
            // List 4 is of node type, and its text "1,3" selects nodes 1 and 3 from the model
            // passed in.
            StructList list = new StructList(4, "Supports", StructListType.Node, "1,3", valroLixUtil.ActiveModel);
            valroLixUtil.ActiveModel.Collections.Lists.Add(list);
            ggDecomposeList d = new ggDecomposeList();
            Set(d, 0, new GH_List(list));
            d.ComputeData();
            Assert.Empty(Errors(d));
            Assert.Equal(4, Out<GH_Integer>(d, 0)[0].Value);
            Assert.Equal("Supports", Out<GH_String>(d, 1)[0].Value);
            Assert.Equal(StructListType.Node.ToString(), Out<GH_String>(d, 2)[0].Value);
            Assert.Equal(new[] { 1, 3 }, Out<GH_Node>(d, 3).Select(x => x.Value.ID));
            // The second selected node is node 3, and its Point is expected in the input units
            // (2000) rather than the scaled stored value.
            Assert.Equal(new Point3d(2000, 0, 0), Out<GH_Node>(d, 3)[1].Value.Point);
        }

        [Fact]
        public void LoadCaseGoesOutBeforeLicenceAndWiresIntoCombination()
        {
            Start();
            ggLoadCase lc = new ggLoadCase();
            Set(lc, 0, "Dead");
            Set(lc, 1, 3);
            Set(lc, 2, "self weight");
            ggLoadCombination cc = new ggLoadCombination();
            Set(cc, 0, "ULS");
            // The load case output feeds input 2 of the combination, and input 3 gives its factor
            // of 1.2.
            cc.Params.Input[2].AddSource(lc.Params.Output[0]);
            Set(cc, 3, 1.2);
            ggLoadCaseGroup g = new ggLoadCaseGroup();
            Set(g, 0, "Gravity");
            g.Params.Input[2].AddSource(lc.Params.Output[0]);
            cc.ComputeData();
            g.ComputeData();
            // The load case is expected on the output even though the component also reports the
            // licence error.
            StructLoadCase c = Out<GH_LoadCase>(lc, 0)[0].Value;
            Assert.Equal(3, c.ID);
            Assert.Equal("Dead", c.Name);
            Assert.Equal("self weight", c.Description);
            Assert.Contains(Licence, Errors(lc)[0]);
            Assert.Contains(Licence, Errors(cc)[0]);
            Assert.Single(Errors(cc));
            Assert.Contains(Licence, Assert.Single(Errors(g)));
            Assert.Empty(Out<IGH_Goo>(cc, 0));
            // None of the three components stores a load case in the model.
            Assert.Equal(0, valroLixUtil.ActiveModel.Collections.LoadCases.Count);
        }

        [Fact]
        public void NodeResultSetDecomposes()
        {
            Start();
            // Nodes 4 and 7 are given one vector each, followed by two more vectors; output 6 is
            // expected to return the last of these.
            ResultSetNode rs = new ResultSetNode(new List<int> { 4, 7 }, "2", "Displacement", "mm",
                new List<Vector3d> { new Vector3d(1, 0, 0), new Vector3d(0, 0, -3) }, new Vector3d(1, 0, 0), new Vector3d(0, 0, -3));
            ggResultNodeDecompose d = new ggResultNodeDecompose();
            Set(d, 0, new GH_ResultSetNode(rs));
            d.ComputeData();
            Assert.Empty(Errors(d));
            Assert.Equal(new[] { 4, 7 }, Out<GH_Integer>(d, 0).Select(x => x.Value));
            Assert.Equal(new[] { "2", "Displacement", "mm" }, new[] { 1, 2, 3 }.Select(i => Out<GH_String>(d, i)[0].Value));
            Assert.Equal(new[] { new Vector3d(1, 0, 0), new Vector3d(0, 0, -3) }, Out<GH_Vector>(d, 4).Select(x => x.Value));
            Assert.Equal(new Vector3d(0, 0, -3), Out<GH_Vector>(d, 6)[0].Value);
        }

        [Fact]
        public void ModalResultSetNumbersModesAndScalesShapes()
        {
            Start();
            List<List<Vector3d>> trans = new List<List<Vector3d>> { new List<Vector3d> { new Vector3d(0.001, 0, 0) }, new List<Vector3d> { new Vector3d(0, 0.002, 0) } };
            // The second argument list holds 0 and 0, and the fourth holds the values 2 and 4 that
            // output 3 is expected to return.
            ResultSetModalFreq rs = new ResultSetModalFreq("5", new List<int> { 0, 0 }, new List<double> { 0.5, 0.25 }, new List<double> { 2, 4 },
                new List<double> { 1e-4, 1e-4 }, new List<int> { 3, 4 }, new List<Vector3d> { new Vector3d(0.6, 0, 0), new Vector3d(0, 0.3, 0) }, trans, trans);
            ggResultModalFreqDecompose d = new ggResultModalFreqDecompose();
            Set(d, 0, new GH_ResultSetModalFreqs(rs));
            d.ComputeData();
            Assert.Empty(Errors(d));
            Assert.Equal("5", Out<GH_String>(d, 0)[0].Value);
            // The modes are expected to be numbered 1 and 2 by their position, not by the 0 values
            // passed in.
            Assert.Equal(new[] { 1, 2 }, Out<GH_Integer>(d, 1).Select(x => x.Value));
            Assert.Equal(new[] { 2.0, 4.0 }, Out<GH_Number>(d, 3).Select(x => x.Value));
            IGH_Structure shapes = d.Params.Output[7].VolatileData;
            // The mode shapes are split into one branch per mode, {0;0} and {0;1}.
            Assert.Equal(new[] { new GH_Path(0, 0), new GH_Path(0, 1) }, shapes.Paths);
            // The translation (0, 0.002, 0) is expected to come out as (0, 2, 0), scaled by 1000.
            Assert.Equal(new Vector3d(0, 2, 0), ((GH_Vector)shapes.get_Branch(new GH_Path(0, 1))[0]).Value);
            // Rotations carry no length unit: they come out as read.
            Assert.Equal(new Vector3d(0, 0.002, 0), ((GH_Vector)d.Params.Output[8].VolatileData.get_Branch(new GH_Path(0, 1))[0]).Value);
        }

        [Fact]
        public void SectionFromMillimetreRectangleIsInMetresAndFoundByItsMark()
        {
            Start();
            StructureArray<SGSect> sections = valroLixUtil.ActiveModel.Collections.Sections;
            StructPropSec.Parameters prms = new StructPropSec.Parameters();
            // As allocateSection makes a section from a curve after its licence check, the Mark as its name.
            SGSect s = new SGSect(sections.NextSectionId(prms.LowId), "B1", new StructMaterial(1, "Steel"), prms);
            // A closed 200 by 400 rectangle; the two numbers passed after the curve are
            // tolerances.
            Assert.True(s.SetFromGeometry(new PolylineCurve(new[] { new Point3d(0, 0, 0), new Point3d(200, 0, 0), new Point3d(200, 400, 0), new Point3d(0, 400, 0), new Point3d(0, 0, 0) }), 0.0001, 0.0175));
            sections.Add(s);
            // The area of 80000 is expected to be stored as 0.2 × 0.4 = 0.08, the same ×1/1000 per
            // length, checked to 12 decimal places.
            Assert.Equal(0.08, s.Properties.A, 12);
            ggFindSectionProperty f = new ggFindSectionProperty();
            Set(f, 0, "B1");
            f.ComputeData();
            Assert.Empty(Errors(f));
            // The lookup by name is expected to return the same instance that was added to the
            // model, not a copy.
            Assert.Same(s, Out<GH_StructPropSec>(f, 0)[0].Value);
        }
    }
}
