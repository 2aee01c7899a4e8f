/*
 * Tests that feed text lines through StructureAnalysisModel.ImportLines and then check what ended
 * up in cModelSG. Each section starts with a header line from StringTable. The tests check
 * material fields, node restraints and supports, combination factors and names, load case IDs, the
 * legacy-format flag and a member's reversed local axis. The first test adds a node and a member
 * before import so that later rows have something to refer to.
 */
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;
using ZenviNia.Structure;
using Xunit;

namespace ZenviNia.Tests
{
    public class SpaceGassFileTests
    {
        /// <summary>
        /// Imports the lines as active objects into a model built with 0.001 and fails at once if
        /// ImportLines returns false, so callers only get a model whose import succeeded.
        /// </summary>
        static StructureAnalysisModel Import(params string[] lines)
        {
            var model = new StructureAnalysisModel(0.001);
            var output = new List<string>();
            Assert.True(model.ImportLines(lines.ToList(), StructObj.STATUS.ACTIVE, true, ref output));
            return model;
        }

        [Fact]
        public void ImportReadsMaterialsRestraintsAndCombinations()
        {
            Host.Init();
            var model = new StructureAnalysisModel(0.001);
            // Node 2 and member 4 exist before import because the restraint row and the member row
            // below look them up by ID.
            model.cModelSG.arrNodeSG.Add(new StructNode(2, new Point3d(5, 0, 0)));
            model.cModelSG.addMember(new ZenviNia.Structure.SpaceGass.Member(4, 0, 2, 2));
            var output = new List<string>();
            model.ImportLines(new List<string>
            {
                StringTable.GetString(32256), "1,\"Steel\",200000000000,0.3,7850,1.2E-05,0,\"AS\"",
                StringTable.GetString(32503), "2,FFFSSS,,,,0,0,0,1,2,3",
                StringTable.GetString(32356), "3,1,1.2", "3,2,1.5",
                StringTable.GetString(32304), "4," + StringTable.GetString(31852) + ",0,0,0,0,0,0",
            }, StructObj.STATUS.ACTIVE, true, ref output);

            var steel = (StructMaterialElasticIso)model.cModelSG.arrMatPropSG[1];
            // E is written as 200000000000 and read back as 2e11; the two values after density,
            // 1.2E-05 and 0, are not checked here.
            Assert.Equal(new object[] { "Steel", 2e11, 0.3, 7850.0, "AS" }, new object[] { steel.Name, steel.E, steel.Poisson, steel.Density, steel.mLibrary });
            StructNode node = model.cModelSG.arrNodeSG[2];
            // The assertions tie the letters to directions: F restrains and S leaves free, so X
            // and Z are restrained and XX is not. The trailing 1,2,3 become the support values XX,
            // YY and ZZ.
            Assert.True(node.Restraint.X && node.Restraint.Z && !node.Restraint.XX);
            Assert.Equal(new[] { 1.0, 2, 3 }, new[] { node.Support.XX, node.Support.YY, node.Support.ZZ });
            // Two rows for combination 3 append their factors in row order, giving 1.2 then 1.5.
            Assert.Equal(new List<double> { 1.2, 1.5 }, model.cModelSG.hmLoadCombination[3].Factors);
            Assert.True(model.cModelSG.arrElementSG[4].mLocalAxisReversed);
        }

        [Fact]
        public void ReaderSkipsBlankLinesAndEndsSectionsAtEmptyLinesAndHeaders()
        {
            // A legacy header: a blank four characters from the end.
            StructureAnalysisModel model = Import(
                StringTable.GetString(28934) + " 1 0",
                StringTable.GetString(32256), "1,\"Steel\",2E11,0.3,7850,0,0,\"\"", "   ", "2,\"Alu\",7E10,0.33,2700,0,0,\"\"", "",
                "3,\"Outside\",1,0,0,0,0,\"\"",
                // Titles before their combination name it instead of becoming load cases.
                StringTable.GetString(32365), "3,\"Ultimate\"", "1,\"Dead\"",
                StringTable.GetString(32356), "3,1,1.2",
                // A restraint row for a node the model does not have is passed over.
                StringTable.GetString(32503), "7,FFFFFF");
            Assert.True(model.isLegacyFormat);
            // The blank-only row is skipped and the section goes on to Alu. The empty line ends
            // the section, so Outside is not read as a material.
            Assert.Equal(new[] { "Steel", "Alu" }, model.cModelSG.arrMatPropSG.Select(m => m.Name));
            Assert.Equal("Ultimate", model.cModelSG.hmLoadCombination[3].Name);
            Assert.Equal(new[] { 1, 3 }, model.cModelSG.arrLoadCaseSG.Select(c => c.ID));
            // Looking up the unknown node 7 gives null rather than throwing, which confirms that
            // its restraint row was skipped.
            Assert.Null(model.cModelSG.arrNodeSG[7]);

            // In " 12.5" the fourth character from the end is '1', not a blank, so this header is
            // not legacy, unlike " 1 0".
            Assert.False(Import(StringTable.GetString(28934) + " 12.5").isLegacyFormat);
        }
    }
}
