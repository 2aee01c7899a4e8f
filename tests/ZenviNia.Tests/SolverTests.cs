using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Rhino.Geometry;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.Results;
using ZenviNia.Structure.SpaceGass;
using ZenviNia.Structure.StructLists;
using ZenviNia.Structure.StructLoads;
using Xunit;

namespace ZenviNia.Tests
{
    public class SolverTests
    {
        static readonly string SpaceGass = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/SpaceGass/bin/Release/net48/SpaceGass.exe"));

        [Fact]
        public void SolveWritesTheScriptForTwoAnalysisTasksStartsTheProgramAndReadsItsLog()
        {
            Host.Init();
            var tasks = new List<SGAnalysisTask>
            {
                new SGAnalysisTaskBuckling(new SGTaskFilter(null), 2, SGAnalysisTask.SGTENSIONCOMPEFFECTS.Activated, 1, 0.01, 1000, 0.001, false, false, SGAnalysisTaskBuckling.SGEIGENTHEORY.SignCount, new SGSolverOptions()),
                new SGAnalysisTaskStaticLinear(new SGTaskFilter(null), SGAnalysisTask.SGTENSIONCOMPEFFECTS.Activated, 0, 30, new SGSolverOptions()),
            };
            var queries = new List<ResultsExtract> { valroLixUtil.createResultNodeDisp(new List<int> { 1 }, 1) };
            var results = new List<List<object>>();
            string log = "", error = "", save = Path.Combine(Path.GetTempPath(), "solver-test.sg");
            File.Delete(save);
            valroLixUtil.solve(SpaceGass, save, "", new StructureAnalysisModel.BakeOptions(), new SGSolveExportOptions(), tasks, queries, results, ref log, ref error);

            string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), StringTable.GetString(1289));
            var sgsb = new SGScriptBuilder(SpaceGass);
            sgsb.setTempSolverPaths(dir);
            string script = File.ReadAllText(sgsb.mScriptFilePath);
            List<string> lines = script.Split('\n').ToList();
            int import = lines.FindIndex(l => l.StartsWith("ST_IMPORT") && l.Contains(sgsb.mImportTxtFilePath));
            int linear = lines.IndexOf(tasks[1].ToString());
            int buckling = lines.FindIndex(l => l.Contains("TYPE = BUCKLING"));
            int export = lines.FindIndex(l => l.Contains("FILE = ") && l.Contains(sgsb.ResultsFilePath));
            Assert.True(import > 0 && linear > import && buckling > linear && export > buckling, script);
            Assert.Contains("ST_CLOSE", script);
            Assert.True(File.Exists(save));
            Assert.Equal(script, log);
            Assert.Single(results);
        }

        [Fact]
        public void VersionChosenForTheBakeReachesTheRestraintRows()
        {
            Host.Init();
            var model = new StructureAnalysisModel(0.001);
            var node = new StructNode(1, new Point3d(0, 0, 0)) { Restraint = new StructNodeRestraint(true, true, true, false, false, false) };
            model.cModelSG.arrNodeSG.Add(node);
            // The bake component sets the version on the document's options; bake and solve work on a copy.
            var chosen = new StructureAnalysisModel.BakeOptions { Version = SPACEGASSVersion._2018, output = new StringBuilder() };
            var copy = new StructureAnalysisModel.BakeOptions(chosen);
            // The node section that BakeToFile writes after its licence check.
            typeof(StructureAnalysisModel).GetMethod("bakeNodes", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(model, new object[] { copy });
            Assert.EndsWith(StringTable.GetString(32420) + node.DirectionCode + StringTable.GetString(9306), copy.output.ToString());
        }

        [Fact]
        public void QueryOfAResultsFileGivesNodeDisplacementsAndBaseReaction()
        {
            Host.Init();
            string path = Path.Combine(Path.GetTempPath(), "solver-test-results.txt");
            File.WriteAllLines(path, new[]
            {
                StringTable.GetString(24023),
                "1,1,0.5,0,-2,0,0,0", "1,2,1,0,-4,0,0,0", "2,1,9,9,9,0,0,0",
                StringTable.GetString(23841),
                "1,1,0,0,10,0,0,0", "1,3,2,0,5,0,0,0",
            });
            var queries = new List<ResultsExtract> { valroLixUtil.createResultNodeDisp(new List<int> { 2, 1 }, 1), valroLixUtil.createResultGlobalReaction(1) };
            var results = new List<List<object>>();
            string log = "";
            valroLixUtil.queryResultFile(path, queries, results, ref log);

            var disp = Assert.IsType<ResultSetNode>(results[0].Single());
            Assert.Equal(new List<int> { 2, 1 }, disp.mIDs);
            Assert.Equal(-4, disp.mResults[0].Z);
            Assert.Equal(0.5, disp.mResults[1].X);
            var reaction = Assert.IsType<ResultBaseReaction>(results[1].Single());
            Assert.Equal(new[] { 2.0, 0, 15 }, new[] { reaction.RX, reaction.RY, reaction.RZ });

            // A result store read without node displacements has none for the query.
            SGResultsStore store = valroLixUtil.setResultDatabase(path, new SGResultsOptions { mNodeDisplacements = false });
            results.Clear();
            valroLixUtil.queryResultFromStoreDB(store, queries, results, ref log);
            Assert.Empty(Assert.IsType<List<Rhino.Geometry.Vector3d>>(results[0].Single()));
            Assert.IsType<ResultBaseReaction>(results[1].Single());
        }

        [Fact]
        public void ImportOfASpaceGassFileFillsTheModelLists()
        {
            Host.Init();
            string path = Path.Combine(Path.GetTempPath(), "solver-test-model.txt");
            File.WriteAllLines(path, new[]
            {
                StringTable.GetString(32356),
                "3,1,1.2", "3,2,1.5",
                StringTable.GetString(32365),
                "1,\"Dead\"", "2,\"Live\",\"floor\"", "3,\"Ultimate\"",
            });
            // What extractModel does for a file, after its licence check.
            var model = new StructureAnalysisModel();
            var output = new List<string>();
            model.ImportLines(TextFields.readLines(path), StructObj.STATUS.ACTIVE, true, ref output);
            var cases = new List<StructLoadCase>();
            var combinations = new List<StructLoadCaseCombination>();
            model.CollectModelLines(new List<StructNode>(), new List<IStructBeam>(), new List<IStructFiniteElement>(), new List<StructMaterial>(), new List<StructPropSec>(), new List<Struct2DProp>(), new List<StructList>(), cases, combinations);
            var combination = Assert.Single(combinations);
            Assert.Equal(3, combination.ID);
            Assert.Equal("Ultimate", combination.Name);
            Assert.Equal(new List<int> { 1, 2 }, combination.CaseIds);
            Assert.Equal(new List<double> { 1.2, 1.5 }, combination.Factors);
            StructLoadCase live = cases.Single(c => c.ID == 2);
            Assert.Equal("Live", live.Name);
            Assert.Equal("floor", live.Description);
            Assert.Equal("Dead", cases.Single(c => c.ID == 1).Name);
        }
    }
}
