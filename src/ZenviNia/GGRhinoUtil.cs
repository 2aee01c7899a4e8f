/*
 * Connects the plug-in to Rhino. init records this object as Instance, loads the
 * licence-suppression setting and subscribes to delete, active-document and close events, which it
 * forwards to valroLixUtil keyed by each document's RuntimeSerialNumber; unload disables the
 * watcher and unsubscribes. The EventWatcher gates the delete and active-document handlers, and
 * operations that add objects to the document switch it off and put the earlier state back in a
 * finally block. The command methods read selections or strings from the command line, work on
 * valroLixUtil.ActiveModel or a throwaway model, print through ggBasic.printMessage and return a
 * Result, sometimes cast to int.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Rhino;
using Rhino.Commands;
using Rhino.DocObjects;
using Rhino.Input;
using Rhino.Input.Custom;
using ZenviNia.Ifc;
using ZenviNia.Structure;

namespace ZenviNia
{
    /// <summary>
    /// The plug-in's work in Rhino: SPACE GASS text in and out of the document, the model kept in
    /// the 3dm file, IFC conversion, settings and licence requests.
    /// </summary>
    public class GGRhinoUtil
    {
        /// <summary>
        /// Set by init, not by the constructor; each handler acts only while Instance is this
        /// object, so only the most recently initialised object acts.
        /// </summary>
        public static GGRhinoUtil Instance { get; private set; }
        public EventWatcher EventWatcher = new EventWatcher();
        private ggPluginAssembly mPlugin;
        /// <summary>
        /// The stored setting's key is the field's own name, so loading and saving use the same
        /// key.
        /// </summary>
        private const string mSuppressKey = nameof(AppHost.AppSettings.bSuppressLicense);

        public GGRhinoUtil(ggPluginAssembly plugin)
        {
            mPlugin = plugin;
        }
        public void init()
        {
            Instance = this;
            // The flag's current value is the default, so it stays unchanged when the key has not
            // been saved yet.
            AppHost.Instance.Settings.bSuppressLicense = mPlugin.Settings.GetBool(mSuppressKey, AppHost.Instance.Settings.bSuppressLicense);
            RhinoDoc.DeleteRhinoObject += OnDeleteObject;
            RhinoDoc.ActiveDocumentChanged += OnActiveDocument;
            RhinoDoc.CloseDocument += OnCloseDocument;
            // A document already open when the plug-in loads gets its model as document events give one.
            if (RhinoDoc.ActiveDoc != null)
                valroLixUtil.changeDatabase(RhinoDoc.ActiveDoc.RuntimeSerialNumber);
        }
        public void unload()
        {
            // The watcher is disabled first and is not re-enabled, so this object ignores any
            // event that still reaches it.
            EventWatcher.Disable();
            RhinoDoc.DeleteRhinoObject -= OnDeleteObject;
            RhinoDoc.ActiveDocumentChanged -= OnActiveDocument;
            RhinoDoc.CloseDocument -= OnCloseDocument;
        }
        // The event watcher keeps the model of each document in step with what the user does there.
        void OnDeleteObject(object sender, RhinoObjectEventArgs e)
        {
            if (Instance == this && EventWatcher.IsEnabled())
                valroLixUtil.deleteRhinoStructureElement(e.TheObject.Document, e.ObjectId);
        }
        void OnActiveDocument(object sender, DocumentEventArgs e)
        {
            if (Instance == this && EventWatcher.IsEnabled())
                valroLixUtil.changeDatabase(e.Document.RuntimeSerialNumber);
        }
        void OnCloseDocument(object sender, DocumentEventArgs e)
        {
            // Closing is forwarded even while the watcher is disabled, so a document closed during
            // an import still has its model closed.
            if (Instance == this)
                valroLixUtil.closeDatabase(e.Document.RuntimeSerialNumber);
        }
        public void SaveAppSettings()
        {
            mPlugin.Settings.SetBool(mSuppressKey, AppHost.Instance.Settings.bSuppressLicense);
            ggBasic.printMessage("Settings saved");
        }
        public void disableEventWatcher()
        {
            EventWatcher.Disable();
            ggBasic.printMessage("Event watcher disabled");
        }
        public static object GetPlugInObjectInterface(ref Guid guid)
        {
            // guid is overwritten with the plug-in ID whatever the caller passed; the returned
            // object is null until init has run.
            guid = ggPluginAssembly.mPlugInID;
            return Instance;
        }
        public string AddFileType(ref string ext)
        {
            // The extension is handed back without its leading dot, e.g. ".ext" becomes "ext".
            ext = ggPluginAssembly.mExt.TrimStart('.');
            return ggPluginAssembly.fileDesc;
        }
        public bool openModel(RhinoDoc doc, string file, bool fromFile, bool dialogs)
        {
            // The watcher's state is saved rather than assumed, so a nested call keeps an outer
            // caller's disabled state after the finally block.
            bool sdisp = EventWatcher.IsEnabled();
            EventWatcher.Disable();
            try
            {
                // The import is from a file when fromFile is set or a file name is given; a null
                // file is passed on as an empty string.
                return valroLixUtil.ActiveModel.ImportFromSource(doc, fromFile || !string.IsNullOrEmpty(file), dialogs, file ?? "");
            }
            catch (Exception e)
            {
                // Exceptions are printed, not rethrown, and the method falls through to return
                // false.
                ggBasic.printMessage(e.Message);
            }
            finally
            {
                EventWatcher.Restore(sdisp);
            }
            return false;
        }
        /// <summary>
        /// Builds the document's text from the active model: one line per node, beam, finite
        /// element, section and 2D property, in that order, each a label prefix followed by the
        /// item's text.
        /// </summary>
        public string writeDoc()
        {
            List<StructNode> nodes = new List<StructNode>();
            List<Structure.Elements.IStructBeam> beams = new List<Structure.Elements.IStructBeam>();
            List<Structure.Elements.IStructFiniteElement> elements = new List<Structure.Elements.IStructFiniteElement>();
            List<Structure.Props.StructPropSec> sections = new List<Structure.Props.StructPropSec>();
            List<Structure.Props.Struct2DProp> props = new List<Structure.Props.Struct2DProp>();
            // Materials, lists, load cases and combinations are collected into throwaway lists and
            // are not written.
            valroLixUtil.ActiveModel.CollectModelLines(nodes, beams, elements, new List<StructMaterial>(), sections, props, new List<Structure.StructLists.StructList>(), new List<Structure.StructLoads.StructLoadCase>(), new List<Structure.StructLoads.StructLoadCaseCombination>());
            List<string> lines = new List<string>();
            nodes.ForEach(n => lines.Add(StructNode.LabelSuffix + n));
            beams.ForEach(b => lines.Add(StringTable.GetString(32296) + b));
            elements.ForEach(e => lines.Add(AreaElement.LabelSecondary + e));
            sections.ForEach(p => lines.Add(StringTable.GetString(32285) + p));
            props.ForEach(p => lines.Add(p.ToString()));
            // Lines are joined with "\n" and no trailing line end; ReadDocument splits with
            // SplitLines, which accepts any line end.
            return string.Join("\n", lines);
        }
        public void ReadDocument(string text)
        {
            valroLixUtil.ActiveModel.ParseModelLines(TextFields.SplitLines(text));
        }
        public int extractNodes()
        {
            GetObject go = new GetObject();
            go.SetCommandPrompt("Select points to export");
            go.GeometryFilter = ObjectType.Point;
            // At least one point must be picked and there is no upper limit; a cancel returns the
            // command result cast to int.
            go.GetMultiple(1, 0);
            if (go.CommandResult() != Result.Success)
                return (int)go.CommandResult();
            // A fresh model numbers the selected nodes from 1 and keeps them apart from the active
            // model.
            StructureAnalysisModel model = new StructureAnalysisModel();
            StringBuilder sb = new StringBuilder();
            int id = 1, count = 0;
            bool added;
            for (int i = 0; i < go.ObjectCount; i++)
            {
                PointObject po = go.Object(i).Object() as PointObject;
                if (po == null)
                    continue;
                // Points are scaled to metres before lookup, e.g. in a millimetre document (1000,
                // 0, 0) becomes (1, 0, 0); a point that lands on an existing node reports added
                // false and is skipped.
                StructNode n = model.Collections.FindOrAddNode(po.PointGeometry.Location * GGRhino.GGRhino.mScaleFromCAD, ref id, out added);
                if (!added)
                    continue;
                sb.AppendLine(n.ToString());
                count++;
            }
            // The clipboard is replaced even when no node was added, and then holds an empty text.
            Clipboard.SetText(sb.ToString());
            ggBasic.printMessage(count.ToString() + " nodes copied to the clipboard");
            return (int)Result.Success;
        }
        public int getSummary()
        {
            GetObject go = new GetObject();
            go.SetCommandPrompt("Select structural objects");
            go.GetMultiple(1, 0);
            if (go.CommandResult() != Result.Success)
                return (int)go.CommandResult();
            StructureAnalysisModel model = valroLixUtil.ActiveModel;
            int nodes = 0, members = 0, elements = 0, other = 0;
            double length = 0;
            // Each object is counted once, under the first match: node, then member (by its own
            // Guid or its line object's), then 2D element, else other.
            for (int i = 0; i < go.ObjectCount; i++)
            {
                RhinoObject o = go.Object(i).Object();
                if (model.cModelSG.arrNodeSG.Any(n => n.Guid == o.Id))
                    nodes++;
                else if (model.cModelSG.arrElementSG.Any(m => m.Guid == o.Id || m.mLineObjectGuid == o.Id))
                {
                    members++;
                    if (o is CurveObject)
                        length += ((CurveObject)o).CurveGeometry.GetLength();
                }
                else if (model.cModelSG.arrElement2DSG.Any(e => e.Guid == o.Id))
                    elements++;
                else
                    other++;
            }
            ggBasic.printMessage("Nodes: " + nodes + ", Members: " + members + " (length " + length.ToString("0.###") + "), Elements: " + elements + ", Other: " + other);
            return (int)Result.Success;
        }
        public bool ConvertToIFC()
        {
            string path = "";
            if (RhinoGet.GetString("IFC file to write", false, ref path) != Result.Success)
                return false;
            try
            {
                // The model is written with the IFC4 design-transfer view and default options;
                // exceptions are printed and give false.
                return valroLixUtil.ExportToIFC(ModelView.Ifc4DesignTransfer, path, new StructureAnalysisModel.ConvertToIfcOptions());
            }
            catch (Exception e)
            {
                ggBasic.printMessage(e.Message);
            }
            return false;
        }
        public bool convertFromIFC()
        {
            string path = "", log = "";
            if (RhinoGet.GetString("IFC file to read", false, ref path) != Result.Success)
                return false;
            bool sdisp = EventWatcher.IsEnabled();
            EventWatcher.Disable();
            try
            {
                // The IFC file is opened inside the try, so a read error also ends up in the log;
                // on success the model is drawn and the result is whether drawing succeeded.
                if (valroLixUtil.ConvertFromIFC(new DatabaseIfc(path), true, new IfcStructuralAnalysisModel.ConvertFromIfcOptions(), ref log))
                    return valroLixUtil.ActiveModel.DrawModel(RhinoDoc.ActiveDoc) == Result.Success;
            }
            catch (Exception e)
            {
                log = e.Message;
            }
            finally
            {
                EventWatcher.Restore(sdisp);
            }
            // The log is printed only when conversion fails or throws.
            ggBasic.printMessage(log);
            return false;
        }
        public Result requestLicense()
        {
            string message = "";
            Licensing.LicenseStatus status = Licensing.LicenseManager.VerifyLicense(ref message);
            ggBasic.printMessage(message);
            // Only a Valid status counts as success; any message the check returns is printed
            // either way.
            return status == Licensing.LicenseStatus.Valid ? Result.Success : Result.Failure;
        }
        public int updateLicense()
        {
            string message = "";
            Licensing.LicenseStatus status = Licensing.LicenseManager.CheckStatus(ref message);
            ggBasic.printMessage(message);
            // Unlike requestLicense, this asks for the current status, and only Licensed counts as
            // success.
            return (int)(status == Licensing.LicenseStatus.Licensed ? Result.Success : Result.Failure);
        }
    }
}
