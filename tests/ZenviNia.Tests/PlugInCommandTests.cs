/*
 * Exercises the Rhino plug-in after its EULA step. AfterEula builds the plug-in and its helper the
 * way loading does once the dialog is accepted, installs a fresh active model, and empties the
 * queue of scripted RhinoGet answers. Each test then gets a document from Host.Init, can add a
 * two-node beam with AddBeam, and runs a command or plug-in hook. It checks document objects,
 * printed text, archive bytes or clipboard text. Commands that prompt take their answers from
 * RhinoGet.Answers in order, and an empty queue behaves as an escaped prompt.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Rhino;
using Rhino.Commands;
using Rhino.DocObjects;
using Rhino.FileIO;
using Rhino.Geometry;
using Rhino.Input;
using ZenviNia.Structure;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.SpaceGass;
using Xunit;

namespace ZenviNia.Tests
{
    /// <summary>
    /// The Rhino plug-in's jobs, run behind the EULA step: the helper is built as OnLoad builds it after the
    /// dialog, and each command runs through the host side of the RhinoCommon stand-in.
    /// </summary>
    public class PlugInCommandTests
    {
        /// <summary>
        /// valroLixUtil.ActiveModel is static, so each call replaces the model left by the previous
        /// test. Clearing the answers keeps leftovers from an earlier test away from the next
        /// prompt.
        /// </summary>
        static ggPluginAssembly AfterEula(out StructureAnalysisModel model)
        {
            var plugin = new ggPluginAssembly();
            new GGRhinoUtil(plugin).init();
            valroLixUtil.ActiveModel = model = new StructureAnalysisModel();
            RhinoGet.Answers.Clear();
            return plugin;
        }
        /// <summary>
        /// Nodes 1 and 2 lie 3 apart along X, and member 1 joins them with section id 0; later
        /// checks scale this 3 by mScaleToCAD.
        /// </summary>
        static void AddBeam(StructureAnalysisModel model)
        {
            model.cModelSG.addNode(new StructNode(1, new Point3d(0, 0, 0)));
            model.cModelSG.addNode(new StructNode(2, new Point3d(3, 0, 0)));
            model.cModelSG.addMember(new Member(1, 0, 1, 2));
        }

        [Fact]
        public void LoadStopsAtTheEulaDialogUntilAccepted()
        {
            var plugin = new ggPluginAssembly();
            string error = "";
            // Without an accepted EULA, Load throws rather than returning, and the AcceptedEULA
            // setting stays false.
            Assert.Throws<InvalidOperationException>(() => plugin.Load(ref error));
            Assert.False(plugin.Settings.GetBool("AcceptedEULA", false));
        }

        [Fact]
        public void ImportedModelIsDrawnIntoTheDocument()
        {
            // Node and member rows of a SPACE GASS file carry hidden labels that only the real string
            // table makes agree with the parsers' keywords, so the model is built as the import builds it
            // and then drawn as openModel draws it.
            RhinoDoc doc = Host.Init();
            AfterEula(out StructureAnalysisModel model);
            AddBeam(model);
            model.PrepareDocument(doc);
            Assert.Equal(Result.Success, model.DrawModel(doc));
            // Drawing adds one point per node and one curve per member, with the 3-long member
            // scaled into document units.
            Assert.Equal(2, doc.Objects.Count(o => o is PointObject));
            Assert.Equal(3 * GGRhino.GGRhino.mScaleToCAD, doc.Objects.OfType<CurveObject>().Single().CurveGeometry.GetLength(), 6);

            // A grid line drawn again moves its own named plane, not the first plane of the document.
            doc.NamedConstructionPlanes.Add("Other", Plane.WorldXY);
            var grid = new StructGridLine { mID = 1, mName = "A", mStart = new Point3d(0, 0, 0), mEnd = new Point3d(0, 4, 0) };
            model.cModelSG.arrGridLineSG.Add(grid);
            model.DrawGridLines(doc);
            grid.mStart = new Point3d(1, 0, 0);
            grid.mEnd = new Point3d(1, 4, 0);
            model.DrawGridLines(doc);
            // The plane added before the grid line keeps its origin. The grid's own plane, second
            // in the table, moves to x = 1 scaled by mScaleToCAD.
            Assert.Equal(Point3d.Origin, doc.NamedConstructionPlanes[0].Plane.Origin);
            Assert.Equal(new Point3d(GGRhino.GGRhino.mScaleToCAD, 0, 0), doc.NamedConstructionPlanes[1].Plane.Origin);
        }

        [Fact]
        public void BeamBakedIn3DRegistersASectionForItsMissingSectionId()
        {
            RhinoDoc doc = Host.Init();
            AfterEula(out StructureAnalysisModel model);
            AddBeam(model);
            Member beam = model.Collections.Members[1];
            // No section with id 5 exists in the model before baking.
            beam.mSection = 5;
            StructureModel.Settings.optDraw3D = true;
            new ZenviNia.GH.Structure.GH_Beam(beam).BakeGeometry(doc, null, out Guid id);
            // The baked object takes the beam's own Guid as its id.
            Assert.Equal(beam.Guid, id);
            // Baking in 3D registers a section under the missing id 5 instead of failing.
            Assert.Equal(5, model.Collections.Sections[5].ID);
        }
        [Fact]
        public void LicensedCommandsEndAtTheLicenceCheck()
        {
            RhinoDoc doc = Host.Init();
            ggPluginAssembly plugin = AfterEula(out _);
            string file = Path.GetTempFileName();
            // A string-table header and one row, so the import has a real file to read.
            File.WriteAllLines(file, new[] { StringTable.GetString(32493), "1,0,0,0" });
            // Two answers for the interpret command's prompts; both are consumed before the
            // command fails.
            RhinoGet.Answers.Enqueue("Input");
            RhinoGet.Answers.Enqueue("");
            Assert.Equal(Result.Failure, new GGInterpret().Run(doc));
            Assert.Empty(RhinoGet.Answers);
            // With no answer left the prompt is escaped: the import is cancelled, not run.
            Assert.Equal(Result.Cancel, new GGInterpret().Run(doc));
            // Importing directly through the plug-in also fails.
            Assert.False(plugin.Import(file, 0, doc, new FileReadOptions()));
            // A failed import leaves the event watcher enabled.
            Assert.True(GGRhinoUtil.Instance.EventWatcher.IsEnabled());
            Result r = 0;
            // Host.Printed captures command-line output. Both licence commands report No licence
            // and fail.
            Assert.Contains("No licence", Host.Printed(() => r = new SSIRequestLicense().Run(doc)));
            Assert.Equal(Result.Failure, r);
            Assert.Contains("No licence", Host.Printed(() => r = new SSIUpdateLicense().Run(doc)));
            Assert.Equal(Result.Failure, r);
            // The target name for the IFC export; the command fails without creating the file.
            RhinoGet.Answers.Enqueue(file + ".ifc");
            Assert.Equal(Result.Failure, new ggConvertToIFC().Run(doc));
            Assert.False(File.Exists(file + ".ifc"));
            RhinoGet.Answers.Enqueue(file);
            Assert.Equal(Result.Failure, new ggConvertFromIFC().Run(doc));
            // A failed IFC import adds nothing to the document.
            Assert.Empty(doc.Objects);
            File.Delete(file);
        }

        [Fact]
        public void DocumentDataRoundTripsThroughTheArchive()
        {
            RhinoDoc doc = Host.Init();
            ggPluginAssembly plugin = AfterEula(out StructureAnalysisModel model);
            AddBeam(model);
            // A 2D property with id 4 and thickness 0.2 is the marker looked for after reading.
            model.cModelSG.arr2DPropSG.Add(new Struct2DProp(4, "Slab") { mThickness = 0.2 });
            var stream = new MemoryStream();
            Assert.True(plugin.WriteDocumentChunk(doc, new BinaryArchiveWriter(stream), new FileWriteOptions()));
            // The model is replaced before reading, so the 0.2 can only come from the archive;
            // ReadDocumentChunk fills whichever ActiveModel is current.
            valroLixUtil.ActiveModel = new StructureAnalysisModel();
            stream.Position = 0;
            plugin.ReadDocumentChunk(doc, new BinaryArchiveReader(stream), new FileReadOptions());
            // The null-conditional makes a missing property 4 fail as a value mismatch rather than
            // an exception.
            Assert.Equal(0.2, valroLixUtil.ActiveModel.cModelSG.arr2DPropSG[4]?.mThickness);
        }

        [Fact]
        public void PlugInDataIsWrittenOnlyForFullSavesFromVersion4()
        {
            RhinoDoc doc = Host.Init();
            ggPluginAssembly plugin = AfterEula(out StructureAnalysisModel model);
            AddBeam(model);
            // File versions 2 and 3, and selected-only saves, each make WriteDocumentChunk return
            // false without writing a byte.
            foreach (var options in new[] { new FileWriteOptions { FileVersion = 2 }, new FileWriteOptions { FileVersion = 3 }, new FileWriteOptions { WriteSelectedObjectsOnly = true } })
            {
                var stream = new MemoryStream();
                Assert.False(plugin.WriteDocumentChunk(doc, new BinaryArchiveWriter(stream), options));
                Assert.Equal(0, stream.Length);
            }
            var empty = new MemoryStream();
            valroLixUtil.ActiveModel = new StructureAnalysisModel();
            // A version 4 full save of an empty model counts as success yet writes nothing, and
            // reading that empty stream back must not throw.
            Assert.True(plugin.WriteDocumentChunk(doc, new BinaryArchiveWriter(empty), new FileWriteOptions { FileVersion = 4 }));
            Assert.Equal(0, empty.Length);
            plugin.ReadDocumentChunk(doc, new BinaryArchiveReader(empty), new FileReadOptions());
        }

        [Fact]
        public void ExportPointsCopiesOneNodePerPosition()
        {
            RhinoDoc doc = Host.Init();
            AfterEula(out _);
            // Points a and b share a position; c is elsewhere.
            Guid a = doc.Objects.AddPoint(new Point3d(1, 2, 0), null), b = doc.Objects.AddPoint(new Point3d(1, 2, 0), null), c = doc.Objects.AddPoint(new Point3d(4, 0, 0), null);
            // A single answer lists all three object ids, separated by commas.
            RhinoGet.Answers.Enqueue(a + "," + b + "," + c);
            Assert.Equal(Result.Success, new exportCoords().Run(doc));
            double s = GGRhino.GGRhino.mScaleFromCAD;
            // The coincident points give one node, so only ids 1 and 2 are used, with positions
            // scaled back from document units by mScaleFromCAD. The clipboard holds one node row
            // per line.
            Assert.Equal(new[] { new StructNode(1, new Point3d(1, 2, 0) * s).ToString(), new StructNode(2, new Point3d(4, 0, 0) * s).ToString() }, TextFields.SplitLines(System.Windows.Forms.Clipboard.GetText().Trim()));
            RhinoGet.Answers.Enqueue(doc.Objects.AddLine(new Line(new Point3d(0, 0, 0), new Point3d(1, 0, 0)), null).ToString());
            // Selecting a line instead of points cancels the command.
            Assert.Equal(Result.Cancel, new exportCoords().Run(doc));
        }

        [Fact]
        public void SelectionSummaryCountsTheModelObjects()
        {
            RhinoDoc doc = Host.Init();
            AfterEula(out StructureAnalysisModel model);
            AddBeam(model);
            model.DrawModel(doc);
            // An extra point that is not part of the model is counted as Other.
            doc.Objects.AddPoint(new Point3d(9, 9, 9), null);
            RhinoGet.Answers.Enqueue(string.Join(",", doc.Objects.Select(o => o.Id)));
            Result r = 0;
            // The member length is the 3-long beam expressed in document units.
            Assert.Contains("Nodes: 2, Members: 1 (length " + 3 * GGRhino.GGRhino.mScaleToCAD + "), Elements: 0, Other: 1", Host.Printed(() => r = new getSelectionSumm().Run(doc)));
            Assert.Equal(Result.Success, r);
        }

        [Fact]
        public void EventWatcherTakesDeletedObjectsOutOfTheModelUntilDisabled()
        {
            RhinoDoc doc = Host.Init();
            AfterEula(out StructureAnalysisModel model);
            AddBeam(model);
            model.PrepareDocument(doc);
            model.DrawModel(doc);
            // While the watcher is on, deleting the drawn curve removes member 1 from the model.
            doc.Objects.Delete(doc.Objects.OfType<CurveObject>().Single(), true);
            Assert.Equal(0, model.Collections.Members.Count);
            Assert.Equal(Result.Success, new disableEventWatcher().Run(doc));
            // With the watcher disabled, deleting a node point leaves both nodes in the model.
            doc.Objects.Delete(doc.Objects.OfType<PointObject>().First(), true);
            Assert.Equal(2, model.Collections.Nodes.Count);
        }

        [Fact]
        public void SettingsAreSavedAndReadBackAtLoad()
        {
            RhinoDoc doc = Host.Init();
            ggPluginAssembly plugin = AfterEula(out _);
            Assert.Equal(Result.Success, new ggSaveSettingsCommand().Run(doc));
            // Clearing the flag shows that init reads it back from the settings saved above.
            valroLixUtil.LicenseSuppression = false;
            new GGRhinoUtil(plugin).init();
            Assert.True(valroLixUtil.LicenseSuppression);
            // GetPlugInObject returns the most recently created helper.
            Assert.Same(GGRhinoUtil.Instance, plugin.GetPlugInObject());
            Assert.Equal(Result.Success, new disableEventWatcher().Run(doc));
            Assert.False(GGRhinoUtil.Instance.EventWatcher.IsEnabled());
        }

        [Fact]
        public void VersionPrintsTheAssemblyVersion()
        {
            RhinoDoc doc = Host.Init();
            AfterEula(out _);
            Result r = 0;
            string text = Host.Printed(() => r = new ssiVerCommand().Run(doc));
            Assert.Equal(Result.Success, r);
            // The output is the assembly name, " Version ", mVersion and a single newline, with
            // nothing else printed.
            Assert.Equal(typeof(ggPluginAssembly).Assembly.GetName() + " Version " + ggPluginAssembly.mVersion + "\n", text);
        }
    }
}
