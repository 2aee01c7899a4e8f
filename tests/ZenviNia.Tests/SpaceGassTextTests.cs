/*
 * Format and round-trip tests for the SpaceGass text types. They cover subfilter ID lists,
 * subfilter lines, material narrowing of member IDs, section records and static linear task script
 * lines. Each test builds its objects directly, writes or parses them, and compares the fields.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using ZenviNia.Structure;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.SpaceGass;
using Xunit;

namespace ZenviNia.Tests
{
    public class SpaceGassTextTests
    {
        [Fact]
        public void SubFilterValueListExpandsAndRetracts()
        {
            // Ranges expand inclusively and are capped by the second argument, so 9-20 with a cap
            // of 10 stops at 10.
            List<int> ids = SGSubFilter.GetIdsFromValueList("1,3-5,9-20", 10);
            Assert.Equal(new List<int> { 1, 3, 4, 5, 9, 10 }, ids);
            // The unordered input comes back sorted, with consecutive runs folded into ranges; the
            // lone 1 stays a single number.
            Assert.Equal("1,3-5,9-10", SGSubFilter.retractList(new List<int> { 10, 9, 5, 4, 3, 1 }));
        }

        [Fact]
        public void SubFilterLineReadsBackWhatItWrites()
        {
            // Exclusion is set after construction to check that it survives the line. The finish
            // limit 4 returns as 4.0.
            var filter = new SGSubFilter(2, "Beams", true, "", 1.5, 4, SGSubFilter.FilterType.Members) { Exclusion = true };
            SGSubFilter back = SGSubFilter.ParseLine(filter.ToString());
            Assert.Equal(new object[] { 2, SGSubFilter.FilterType.Members, "Beams", true, "", 1.5, 4.0, true }, new object[] { back.ID, back.SubFilterType, back.Name, back.Enabled, back.ValueList, back.StartLimitValue, back.FinishLimitValue, back.Exclusion });
            // A non-empty value list containing a range must come back unchanged through ToString
            // and ParseLine.
            Assert.Equal("1,3-5", SGSubFilter.ParseLine(new SGSubFilter(3, "Cols", true, "1,3-5", 0, 0, SGSubFilter.FilterType.Node).ToString()).ValueList);
        }

        [Fact]
        public void MaterialSubFilterNarrowsTheMembersAndKeepsIdsWithNoMember()
        {
            Host.Init();
            var model = new StructureAnalysisModel();
            model.Collections.Materials.Add(new StructMaterial(1, "Steel"));
            model.Collections.Materials.Add(new StructMaterial(2, "Timber"));
            model.Collections.AddMember(new Member(1, 0, 1, 2) { mMatIndex = 1 });
            model.Collections.AddMember(new Member(3, 0, 1, 2) { mMatIndex = 2 });
            // Members 1 to 3 are requested, but only material 1 passes. Member 3 uses material 2
            // and is dropped, while ID 2, which has no member, is kept, leaving 1 and 2.
            var filter = new SGFilter(1, "F", new[] { new SGSubFilter(1, "F", true, "1-3", 0, 0, SGSubFilter.FilterType.Members), new SGSubFilter(1, "F", true, "1", 0, 0, SGSubFilter.FilterType.Materials) });
            Assert.Equal(new List<int> { 1, 2 }, filter.ConvertToStructLists(model).Single().ExpandIds(null));
        }

        [Fact]
        public void SectionRecordReadsBackTheInertiasItWrites()
        {
            Host.Init();
            var section = new SGSect(1, "S", new StructMaterial(1, "Steel"), new StructPropSec.Parameters { Label = "C" }) { Properties = new StructBaseProperties("S") { A = 0.003, Iyy = 2e-5, Izz = 3e-6, It = 1e-7, mIsExplicit = true } };
            // The record's separators are hidden strings; the reader splits at commas.
            SGSect back = SGSect.Parse(SGSect.SectionKeyword + "," + Regex.Replace(section.ToString(), @"\{\d+\}", ","), 0.001);
            // Izz and Iyy are checked separately to 15 places, so swapping the two axes on write
            // or read would fail.
            Assert.Equal(3e-6, back.Properties.Izz, 15);
            Assert.Equal(2e-5, back.Properties.Iyy, 15);
        }

        [Fact]
        public void StaticLinearTaskWritesTheScriptLineOfEachVersion()
        {
            var filter = new SGTaskFilter(new List<int> { 1, 2, 3 });
            var task = new SGAnalysisTaskStaticLinear(filter, SGAnalysisTask.SGTENSIONCOMPEFFECTS.Activated, 0, 30, new SGSolverOptions());
            // The default form, for v14, starts with LST. It then gives the case text, the tension
            // flag name and 30 iterations, followed by the solver options.
            Assert.Equal("LST " + filter.CaseText(SGScriptBuilder.SGVERSION.v14) + " 0 Activated 0 LOAD_STEP_INC_ITERATIONS 30 OP PARADISE 1 BC AUTO 0 1 0", task.ToString());
            // The v12 form starts with ASM and a quoted title, and -1 follows the case text with
            // no space.
            Assert.Equal("ASM \"Static Analysis\" " + filter.CaseText(SGScriptBuilder.SGVERSION.v12) + "-1 0 PARADISE AUTO", task.ToString(SGScriptBuilder.SGVERSION.v12));
            // A method without a newer-format name is written by its own name.
            Assert.Equal("OP PARADISE 1 BC GEN 0 1 0", new SGSolverOptions { mOptimisationMethod = SGSolverOptions.SGSOLVEROPTIMIZATIONMETHOD.GEN }.ToString());
        }
    }
}
