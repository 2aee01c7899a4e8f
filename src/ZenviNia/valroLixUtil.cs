/*
 * Static entry points that build, edit, export and solve a structural model held in the shared
 * ActiveModel, which changeDatabase picks from the Databases list by model id. Many allocate
 * methods first run a licence check, then take an id from the matching collection's NextId or
 * Last, build the object and add it to that collection. Node-creating calls scale incoming CAD
 * points before allocation and raise each node's Sequence count. Several release methods remove
 * objects by id and print any exception instead of throwing it. The solve, design and query
 * methods bake the model to a file, drive the external solver through a script builder, and then
 * fill caller-supplied result lists from the solver's output.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using Rhino;
using Rhino.Geometry;
using ZenviNia.Ifc;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.Results;
using ZenviNia.Structure.StructLists;
using ZenviNia.Structure.StructLoads;
using ZenviNia.Structure.SpaceGass;
using ZenviNia.Structure.Models;

namespace ZenviNia
{
    /// <summary>
    /// All state here is static, so every caller shares one ActiveModel. Any method without a model
    /// parameter acts on whichever model changeDatabase selected most recently.
    /// </summary>
    public class valroLixUtil
    {
        /// <summary>
        /// Every model registered by id. changeDatabase searches this list in order by ModelId and
        /// adds to it, and closeDatabase removes from it.
        /// </summary>
        internal static List<StructureAnalysisModel> Databases = new List<StructureAnalysisModel>();
        /// <summary>
        /// The initial model is not added to Databases, so calls made before any changeDatabase
        /// work on a model that no id lookup can reach.
        /// </summary>
        internal static StructureAnalysisModel ActiveModel = new StructureAnalysisModel();
        /// <summary>
        /// Starts true and is cleared only by InvalidLicense. Each check calls InvalidLicense only
        /// while this is true, so the warning path runs once and later failures go straight to
        /// their throw or return.
        /// </summary>
        private static bool LICENSED = true;
        /// <summary>
        /// Corner angle limit in radians. Only allocateFE reads it, when it tests each corner of a
        /// quad before deciding whether to split it.
        /// </summary>
        private static double obtuseAngleRad = 2.356194490192345;
        
        /// <summary>
        /// LICENSED is cleared before the suppression setting is read, so even a suppressed warning
        /// stops later checks from coming back here. The dialog appears only when suppression is
        /// off.
        /// </summary>
        private static void InvalidLicense()
        {
            LICENSED = false;
            if (AppHost.Instance.Settings.bSuppressLicense)
                return;
            MessageBox.Show(StringTable.GetString(26538) + ProductInfo.ProductName + StringTable.GetString(26385), StringTable.GetString(26484), MessageBoxButtons.OK);
        }
        /// <summary>
        /// Reads and writes the host settings flag directly, so setting it also changes whether
        /// InvalidLicense shows its dialog from then on.
        /// </summary>
        public static bool LicenseSuppression
        {
            get { return AppHost.Instance.Settings.bSuppressLicense; }
            set { AppHost.Instance.Settings.bSuppressLicense = value; }
        }
        /// <summary>
        /// Selects the model with this id, creating and registering an empty one marked as changed
        /// if none exists.
        /// </summary>
        public static void changeDatabase(ulong id)
        {
            int walkIndex = 0;
            while (walkIndex < Databases.Count)
            {
                ulong recordID = Databases[walkIndex].ModelId;
                if (recordID == id)
                {
                    ActiveModel = Databases[walkIndex];
                    return;
                }
                walkIndex++;
            }
            // The new model is flagged with pending changes and given the requested id before it
            // is registered, so a later call with the same id finds this model instead of creating
            // another one.
            ActiveModel = new StructureAnalysisModel();
            ActiveModel.hasPendingChanges = true;
            ActiveModel.ModelId = id;
            Databases.Add(ActiveModel);
        }

        /// <summary>
        /// Removes the model's layers from the active document before dropping it. The active model
        /// reference is left unchanged even when it is the one closed.
        /// </summary>
        public static void closeDatabase(ulong id)
        {
            RhinoDoc doc = RhinoDoc.ActiveDoc;
            // Only the first model whose id matches is cleared and removed, and the loop stops
            // there. An id that matches nothing leaves Databases unchanged.
            for (int ai = 0; ai < Databases.Count; ai++)
            {
                ulong recordID = Databases[ai].ModelId;
                if (recordID == id)
                {
                    Databases[ai].ClearModelLayers(doc, false);
                    Databases.RemoveAt(ai);
                    break;
                }
            }
        }
        /// <summary>
        /// Throws after warning once per session; LICENSED stops repeat dialogs.
        /// </summary>
        private static void PrimaryMethodCheck()
        {
            string result = "";
            // VerifyLicense fills result with its own message, and that message becomes the start
            // of the exception text thrown below.
            if (Licensing.LicenseManager.VerifyLicense(ref result) == Licensing.LicenseStatus.Valid)
                return;
            if (LICENSED)
                InvalidLicense();
            throw new Exception(result + StringTable.GetString(31305) + ProductInfo.ProductName);
        }
        /// <summary>
        /// Follows the same steps as PrimaryMethodCheck but tests the advanced licence. Its callers
        /// here are the section allocators that take geometry or a library section.
        /// </summary>
        private static void IfcMethodCheck()
        {
            string result = "";
            if (Licensing.LicenseManager.VerifyAdvancedLicense(ref result) == Licensing.LicenseStatus.Valid)
                return;
            if (LICENSED)
                InvalidLicense();
            throw new Exception(result + StringTable.GetString(31631) + ProductInfo.ProductName);
        }
        /// <summary>
        /// Returns exactly one plane per requested id, in input order. An id with no member yields
        /// Plane.Unset, so the output indices still match the input list one to one.
        /// </summary>
        public static List<Plane> getOrientations(List<int> elements)
        {
            List<Plane> ret = new List<Plane>(elements.Count);
            for (int index = 0; index < elements.Count; index++)
            {
                Structure.SpaceGass.Member m = ActiveModel.Collections.Members[elements[index]];
                Plane p = Plane.Unset;
                StructElem se = m;
                if (se != null)
                    p = se.OrientationPlane();
                ret.Add(p);
            }
            return ret;
        }
        /// <summary>
        /// These factory methods only construct extract objects bound to the currently active
        /// model. The real work happens later, when the extract is passed to a query or solve
        /// method.
        /// </summary>
        public static ResultsExtract2dPrincipalStress createResult2dPrincipalStress(List<int> elements, int resultcase, Results2DOption opt)
        {
            return new ResultsExtract2dPrincipalStress(elements, resultcase, opt, ActiveModel);
        }
        public static ResultsExtractNodeDisplacement createResultNodeDisp(List<int> elements, int resultcase)
        {
            return new ResultsExtractNodeDisplacement(elements, resultcase, ActiveModel);
        }
        public static ResultsExtractNodeReactionF createResultNodeReactionF(List<int> ids, int resultcase)
        {
            return new ResultsExtractNodeReactionF(ids, resultcase, ActiveModel);
        }
        public static ResultsExtractNodeReactionM createResultNodeReactionM(List<int> ids, int resultcase)
        {
            return new ResultsExtractNodeReactionM(ids, resultcase, ActiveModel);
        }
        /// <summary>
        /// The model passed here is the one active right now. ResultsExtract keeps it in Model, so
        /// GetCaseName later reads that same model even if another model has become active in the
        /// meantime.
        /// </summary>
        public static ResultsExtract1dForce createResultForce1d(List<int> elements, int resultcase, bool Fx, bool Fy, bool Fz, bool Mxx, bool Myy, bool mZZ, Results1DOption opt)
        {
            return new ResultsExtract1dForce(elements, resultcase, Fx, Fy, Fz, Mxx, Myy, mZZ, opt, ActiveModel);
        }
        
        public static ResultsExtract1dForces createResultForces1d(List<int> elements, int resultcase, Results1DOption opt)
        {
            // Results extract wrappers bind the query to the current active model.
            return new ResultsExtract1dForces(elements, resultcase, opt, ActiveModel);
        }
        /// <summary>
        /// Passes the caller's lists straight to CollectModelLines on the active model and returns
        /// whatever nested string lists it produces.
        /// </summary>
        public static List<List<string>> ModelDecompose(List<StructNode> nodes, List<IStructBeam> linElems, List<IStructFiniteElement> finElems, List<StructMaterial> mats, List<StructPropSec> sps, List<Struct2DProp> aps, List<StructList> lists, List<StructLoadCase> tasks, List<StructLoadCaseCombination> combinations)
        {
            return ActiveModel.CollectModelLines(nodes, linElems, finElems, mats, sps, aps, lists, tasks, combinations);
        }
        /// <summary>
        /// An unknown list id gives an empty list instead of null, so callers can iterate the
        /// result without checking it first.
        /// </summary>
        public static List<StructObj> GetListElements(int id)
        {
            StructList l = ActiveModel.Collections.Lists[id];
            if(l == null)
                return new List<StructObj>();
            return l.GetElementObjects();
        }
        public static StructureAnalysisModel extractModel(List<string> lines, bool append, List<StructNode> nodes, List<IStructBeam> linElems, List<IStructFiniteElement> finElems, List<StructMaterial> mats, List<StructPropSec> sps, List<Struct2DProp> aps, List<StructList> lists, List<StructLoadCase> tasks, List<StructLoadCaseCombination> combinations, ref List<string> errors)
        {
            // The licence check runs first, so an unlicensed call throws before any model is read
            // or changed.
            PrimaryMethodCheck();
            StructureAnalysisModel ret;
            // With append set, the lines go into the active model and are imported with status
            // NONE. Otherwise a fresh model receives them with status EXTERNAL and is returned,
            // and ActiveModel is left as it was.
            if (append)
                ret = ActiveModel;
            else
                ret = new StructureAnalysisModel();
            // A single existing path is read as a file only when its extension matches the
            // database one; any other single file is silently ignored.
            if (lines.Count == 1 && File.Exists(lines[0]))
            {
                if (string.Compare(Path.GetExtension(lines[0]), ProductInfo.DatabaseExtension, true) == 0)
                    ret.ImportFromFile(lines[0]);
            }
            else
                ret.ImportLines(TextFields.ToStringList(lines.ToArray()), append ? StructObj.STATUS.NONE : StructObj.STATUS.EXTERNAL, false, ref errors);
            // CollectModelLines runs after every branch, including when a single existing path was
            // skipped because its extension did not match.
            ret.CollectModelLines(nodes, linElems, finElems, mats, sps, aps, lists, tasks, combinations);
            return ret;
        }
        public static StructNode RetrieveNode(int index)
        {
            return ActiveModel.Collections.Nodes[index];
        }
        public static ZenviNia.Ifc.IfcStructuralAnalysisModel FileToIFC(string filepath)
        {
            string log = "";
            if (Licensing.LicenseManager.VerifyLicense(ref log) != Licensing.LicenseStatus.Valid)
            {
                // Unlike the throwing checks, a licence failure here prints the message and
                // returns null, and LICENSED is not touched.
                ggBasic.printMessage(log);
                return null;
            }
            // A separate model is built from the file, so the active model is never affected. A
            // failed import returns null before any conversion is attempted.
            StructureAnalysisModel structureAnalysisModel = new StructureAnalysisModel();
            if (!structureAnalysisModel.ImportFromFile(filepath))
                return null;
            StructureAnalysisModel.ConvertToIfcOptions options = new StructureAnalysisModel.ConvertToIfcOptions();
            // Structural analysis generation is switched on so that the converted project contains
            // an analysis model for FindStructAnalysisModel to find.
            options.GenerateStructureAnalysis = true;
            return structureAnalysisModel.ConvertToIfc(ModelView.Ifc4DesignTransfer, options).Project.RootElement().FindStructAnalysisModel(false);
        }
        public static DatabaseIfc ExportToIFC(ModelView modelView)
        {
            PrimaryMethodCheck();
            return ActiveModel.ConvertToIfc(modelView, new StructureAnalysisModel.ConvertToIfcOptions());
        }
        public static bool ExportToIFC(ModelView modelView, string path, StructureAnalysisModel.ConvertToIfcOptions options)
        {
            PrimaryMethodCheck();
            DatabaseIfc db = ActiveModel.ConvertToIfc(modelView, options);
            // With no path given, the user is asked for one. An empty answer returns false without
            // writing anything, although the conversion above has already run by then.
            while (true)
            {
                if (string.IsNullOrEmpty(path))
                    path = UtilityIFC.SeekSavePath();
                if (string.IsNullOrEmpty(path))
                    return false;
                break;
            }
            return db.WriteFile(path);
        }
        public static bool ExportToDSTV(string path)
        {
           PrimaryMethodCheck();
           ZenviNia.DSTV.DatabaseDSTV db = ActiveModel.ConvertToDstv();
            // A non-empty path skips the dialog entirely. Otherwise a save dialog with the
            // string-table filter is shown, and cancelling it returns false before anything is
            // written.
            while (true)
            {
                if (!string.IsNullOrEmpty(path))
                    break;
                SaveFileDialog dlg = new SaveFileDialog();
                while (true)
                {
                    dlg.Filter = StringTable.GetString(31691);
                    break;
                }
                if (dlg.ShowDialog() != DialogResult.OK)
                    return false;
                path = dlg.FileName;
                break;
            }
            return db.WriteFile(path);
        }
        public static bool ConvertFromIFC(DatabaseIfc db, bool append, IfcStructuralAnalysisModel.ConvertFromIfcOptions options, ref string log)
        {
            PrimaryMethodCheck();
            // The license is verified twice here; the second check reports into log instead of
            // throwing.
            if (Licensing.LicenseManager.VerifyLicense(ref log) != Licensing.LicenseStatus.Valid)
                return false;
            // The loop runs once and exists only so that break can end it.
            while (true)
            {
                // With append set, extraction writes directly into ActiveModel. Otherwise it
                // writes into a model created just for this call.
                StructureAnalysisModel structureAnalysisModel = append ? ActiveModel : new StructureAnalysisModel();
                // IFC geometry is merged with a fixed 1 mm node tolerance.
                structureAnalysisModel.Collections.NodeTolerance = 0.001;
                // The database context must be an IfcProject. Anything else sets log to a message
                // and returns false before extraction starts.
                IfcProject p = db.Context as IfcProject;
                if (p == null)
                {
                    log = StringTable.GetString(31528);
                    return false;
                }
                // Extraction fills the chosen model first, and then the project's name and long
                // name are copied into its title and subtitle.
                p.extractStructureAnalysis(structureAnalysisModel, options);
                structureAnalysisModel.modelInformation.Title = p.Name;
                structureAnalysisModel.modelInformation.SubTitle = p.LongName;
                break;
            }
            return true;
        }
        public static bool BakeFromIFC(DatabaseIfc db, bool independent, string filePath, IfcStructuralAnalysisModel.ConvertFromIfcOptions options, ref string log)
        {
            // Either a valid full licence or a valid trial licence is enough here. When both fail,
            // the method returns false without showing a dialog or throwing.
            if (Licensing.LicenseManager.VerifyLicense(ref log) != Licensing.LicenseStatus.Valid && Licensing.LicenseManager.VerifyTrialLicense() != Licensing.LicenseStatus.Valid)
                return false;
            string errorMessage = "";
            // When not independent, the bake works on a copy of the active model, so the active
            // model is left unmodified.
            StructureAnalysisModel structureAnalysisModel = independent ? new StructureAnalysisModel() : new StructureAnalysisModel(ActiveModel);
            structureAnalysisModel.Collections.NodeTolerance = 0.001;
            IfcProject p = db.Context as IfcProject;
            if (p == null)
            {
                log = StringTable.GetString(31511);
                return false;
            }
            p.extractStructureAnalysis(structureAnalysisModel, options);
            structureAnalysisModel.modelInformation.Title = p.Name;
            structureAnalysisModel.modelInformation.SubTitle = p.LongName;
            // The extracted model is written straight to filePath, and the method returns
            // BakeToFile's success flag.
            StructureAnalysisModel.BakeOptions bakeOptions = new StructureAnalysisModel.BakeOptions() { DocumentPath = filePath };
            return structureAnalysisModel.BakeToFile(bakeOptions, ref errorMessage);
        }
        public static bool bakeVirtual(StructureAnalysisModel.BakeOptions options, ref string errorMessage)
        {
            // A start message is printed before baking. An exception is printed with its message
            // and turned into false, while an ordinary failure returns BakeToFile's own result.
            ggBasic.printMessage(StringTable.GetString(31227));
            try
            {
                return ActiveModel.BakeToFile(options, ref errorMessage);
            }
            catch (Exception ex)
            {
                ggBasic.printMessage(StringTable.GetString(31191) + ex.Message);
            }
            return false;
        }

        public static void deleteRhinoStructureElement(RhinoDoc doc, Guid uuid)
        {
            // Hands the document and the object's Guid to the collections, which do both the
            // lookup of the linked model object and its removal.
            ActiveModel.Collections.DeleteRhinoObject(doc, uuid);
        }
        #region StructNode
        public static void releaseNode(int id)
        {
            // Acts on the active model. The overload below takes the model explicitly, and
            // releaseElement and releaseFE reach it through this one when they pass int node ids.
            releaseNode(ActiveModel, id);
        }

        public static void releaseNode(StructureAnalysisModel model, int id)
        {
            // Unlike releasePoint, this removes any node found under the id without checking its
            // member or load references. Errors are printed together with the id, the message and
            // the stack trace.
            try
            { 
                StructNode node = model.Collections.Nodes[id];
                if(node != null)
                    model.Collections.RemoveNode(node);
            }
            catch (Exception ex)
            {
                ggBasic.printMessage(StringTable.GetString(17564) + id.ToString() + StringTable.GetString(17605) + ex.Message + StringTable.GetString(17605) + ex.StackTrace);
            }
        }
        public static IStructNode duplicateNode(IStructNode node)
        {
            // When the id is known, the model's stored node is copied, so the copy carries the
            // model's data. Otherwise the interface object passed in is copied instead.
            StructNode sn = ActiveModel.Collections.Nodes[node.ID];
            if (sn != null)
                return new StructNode(sn);
            return new StructNode(node);
        }
        public static Guid bakeNode(RhinoDoc rhinoDoc, IStructNode node)
        {
            bool sdisp = GGRhinoUtil.Instance.EventWatcher.IsEnabled();
            GGRhinoUtil.Instance.EventWatcher.Disable();
            // The event watcher is disabled while baking so that adding document objects does not
            // fire model-change handlers; its prior state is restored afterwards.
            if (!StructureModel.LayerManager.IsInitialized)
                StructureModel.LayerManager.Initialize(rhinoDoc, ActiveModel, true, false);

            // A node not yet in the model is created from the interface data and added, so baking
            // a node also registers it with the model.
            StructNode sn = ActiveModel.Collections.Nodes[node.ID];
            if (sn == null)
            {
                sn = new StructNode(node);
                ActiveModel.Collections.AddNode(sn);
            }
            // The caller's point overwrites the stored position before the node is added to the
            // document, so the document object uses the new position.
            sn.Point = node.Point;
            sn.AddToDocument(rhinoDoc);
            GGRhinoUtil.Instance.EventWatcher.Enabled = sdisp;
            return sn.Guid;
        }
        public static IStructNode Node(int index)
        {
            return ActiveModel.Collections.Nodes[index];
        }
        public static void releaseConstraint(List<int> ids)
        {
            try
            {
                // One try block surrounds the whole loop, so the first id that throws stops every
                // later id from being released.
                foreach (int i in ids)
                    ActiveModel.Collections.Constraints.Release(i, false);
            }
            catch (Exception ex)
            {
                ggBasic.printMessage(StringTable.GetString(17627) + ex.Message + StringTable.GetString(17418) + ex.StackTrace);
            }
        }
        public static void releaseConstraint(int id)
        {
            try
            {
                ActiveModel.Collections.Constraints.Release(id, false);
            }
            catch (Exception ex)
            {
                ggBasic.printMessage(StringTable.GetString(17416) + id.ToString() + StringTable.GetString(17513) + ex.Message + StringTable.GetString(17513) + ex.StackTrace);
            }
        }
        #endregion
        #region StructFE
        public static IStructFiniteElement FE(int index)
        {
            return ActiveModel.Collections.AreaElements[index];
        }
        public static StructNode allocateNode(Point3d pt, StructNodeAttributes atts, int loID, double tol, bool scaleToSI)
        {
            return allocateNode(pt, atts, loID, tol, scaleToSI, ActiveModel);
        }
        public static StructNode allocateNode(Point3d pt, StructNodeAttributes atts, int loID, double tol, bool scaleToSI, StructureAnalysisModel model)
        {
            // An invalid input point leaves this at the default Point3d, the origin, which is then
            // allocated like any other point.
            Point3d transform = new Point3d();
            if (pt.IsValid)
            {
                double x = pt.X;
                double z = pt.Z;
                double y = pt.Y;
                transform = new Point3d(x,y,z);
                transform *= scaleToSI ? GGRhino.GGRhino.mScaleFromCAD : 1;
            }
            // A low id below 1 is raised to 1, so an id of zero or a negative id starts the id
            // search at 1.
            int id = Math.Max(1, loID);
            bool flag;
            // The default coincidence tolerance is 0.0005 in solver units. A negative tol passes
            // -1 through, and a tol of 1e-6 or less keeps the default.
            double t = 0.0005;
            if(tol < 0)
                t= -1;
            else
            {
                // Example: tol 2 with scaleToSI set and a scale factor of 0.001 gives t = 0.002,
                // while tol 0.0000005 keeps the 0.0005 default.
                if(Math.Abs(tol) > 0.000001)
                    t = tol * (scaleToSI? GGRhino.GGRhino.mScaleFromCAD : 1);
            }
            StructNode sn = model.Collections.AllocateNode(transform, ref id, t, out flag);
            // Sequence acts as a usage count; callers that undo an allocation decrement it again.
            sn.Sequence++;
            // A null attribute set leaves the returned node's attributes exactly as AllocateNode
            // produced them.
            if (atts != null)
                sn.ApplyAttributes(atts);
            return sn;
        }

        public static void releasePoint(int id)
        {
            try
            {
                // This looks in the Points collection, not in Nodes, so node ids from releaseNode
                // do not address the same objects.
                StructNode node = ActiveModel.Collections.Points[id];
                if (node != null)
                {
                    // A point is removed only when no member or load still refers to it.
                    if (node.memberIds.Count == 0)
                    {
                        if (node.loadIds.Count == 0)
                            ActiveModel.Collections.RemovePoint(node, false);
                    }
                }
            }
            catch (Exception ex)
            {
                ggBasic.printMessage(StringTable.GetString(17527) + id.ToString() + StringTable.GetString(17491) + ex.Message + StringTable.GetString(17491) + ex.StackTrace);
            }
        }
        /// <summary>
        /// Applies the same reference test as releasePoint to a node object and removes it with
        /// RemovePoint. Because C# chooses the int overload for int arguments, releaseElement and
        /// releaseFE never reach this method.
        /// </summary>
        private static void releaseNode(StructNode node)
        {
            try
            {
                if (node != null)
                {
                    if (node.memberIds.Count == 0)
                    {
                        if (node.loadIds.Count == 0)
                            ActiveModel.Collections.RemovePoint(node, false);
                    }
                }
            }
            catch(Exception ex)
            {
                // A null node is reported with a fixed placeholder text in place of its id.
                ggBasic.printMessage(StringTable.GetString(17497) + (node == null ? StringTable.GetString(17845) : node.ID.ToString()) + StringTable.GetString(17798) + ex.Message + StringTable.GetString(17798) + ex.StackTrace);
            }
        }
        public static IStructNode duplicatePoint(IStructNode node)
        {
            // Same pattern as duplicateNode, but it looks the id up in the Points collection.
            StructNode sn = ActiveModel.Collections.Points[node.ID];
            if (sn != null)
                return new StructNode(sn);
            return new StructNode(node);
        }

        public static Guid bakePoint(RhinoDoc rhinoDoc, IStructNode node)
        {
            // The watcher state is read but not disabled before baking, and it is put back through
            // Restore afterwards. A point missing from the model is added first, and the layer
            // manager is initialised on first use.
            bool sdisp = GGRhinoUtil.Instance.EventWatcher.IsEnabled();
            StructNode sn = ActiveModel.Collections.Points[node.ID];
            if (sn == null)
            {
                sn = new StructNode(node);
                ActiveModel.Collections.AddPoint(sn);
            }
            sn.Point = node.Point;
            if (!StructureModel.LayerManager.IsInitialized)
                StructureModel.LayerManager.Initialize(rhinoDoc, ActiveModel, true, false);
            sn.AddToDocument(rhinoDoc);
            GGRhinoUtil.Instance.EventWatcher.Restore(sdisp);

            return sn.Guid;
        }

        public static IStructNode allocatePoint(Point3d pt, StructNodeAttributes atts, int loID, double tol)
        {
            // An invalid input leaves the origin, which still passes through the CAD transform
            // below.
            Point3d transform = new Point3d();
            bool flag = false;

            if (pt.IsValid)
            {
                double x = pt.X;
                double y = pt.Y;
                double z = pt.Z;

                transform = new Point3d(x, y, z);
            }
            // Unlike allocateNode, this applies the full CAD-to-solver transform rather than a
            // plain scale, and no coincidence default is substituted for tol.
            transform.Transform(GGRhino.GGRhino.mXformFromCAD);
            // As in allocateNode, a low id below 1 is raised to 1 before allocation.
            int id = Math.Max(1, loID);
            StructNode sn = ActiveModel.Collections.AllocatePoint(transform, ref id, tol, out flag);
            sn.ApplyAttributes(atts);
            return sn;
        }

        #endregion
        #region StructMember
        public static Structure.SpaceGass.Member allocateBeam(StructElem.StructCurveElemAtts atts, int prop, int nodeIDOne, int nodeIDTwo, Point3d nPt1, Point3d nPt2, Curve cl, int nodeIDOrient, Point3d ptOrient, double angle)
        {
            // Public wrapper around CreateBeamMember. genMember calls CreateBeamMember directly,
            // passing zero end ids and a curve.
            return CreateBeamMember(atts, prop, nodeIDOne, nodeIDTwo, nPt1, nPt2, cl, nodeIDOrient, ptOrient, angle);
        }
        static internal Structure.SpaceGass.Member CreateBeamMember(StructElem.StructCurveElemAtts atts, int prop, int nodeIDOne, int nodeIDTwo, Point3d nPt1, Point3d nPt2, Curve cl, int nodeIDOrient, Point3d ptOrient, double angle)
        {
            PrimaryMethodCheck();
            Structure.SpaceGass.Member m;
            double scaleTo = GGRhino.GGRhino.GetScaleFromCAD();
            // The member takes an id from Members.NextId starting at the low id, which is at least
            // 1. Its node array is replaced later, once both end ids are resolved.
            m = new Structure.SpaceGass.Member(ActiveModel.Collections.Members.NextId(Math.Max(1, atts.mLowID)), -1, -2, -3);
            // The member takes the Guid supplied in the attributes, so a document object can link
            // back to it.
            m.Guid = atts.mGlobalID;
            int nID1 = nodeIDOne;
            int nID2 = nodeIDTwo;
            int orientNodeID = nodeIDOrient;
            Point3d CLPt = Point3d.Unset;
            int loID = Math.Max(1, atts.mLowID);
            double tol = atts.mNodeTol;
            // A zero or tiny node tolerance becomes the 0.0005 solver default expressed in CAD
            // units; a negative value is left as is.
            if(tol >= 0 && tol < 0.000001)
                tol = 0.0005 * GGRhino.GGRhino.mScaleToCAD;
            Vector3d tempOffset = Vector3d.Unset;
            Vector3d tempOffsetOff = Vector3d.Unset;
            StructNode nOne = null;
            StructNode nTwo = null;
            // An end id of zero or less means the end is given by a point. A positive id uses the
            // existing node and only raises its usage count.
            if (nodeIDOne <= 0)
            {
                if (nPt1 != Point3d.Unset)
                {
                    // A scaled copy of the requested point is kept here so that it can be compared
                    // with the allocated node's RhinoPosition.
                    Point3d pt1CAD = scaleTo * nPt1;
                    // allocateNode is called with scaleToSI set, so it applies the scale to nPt1
                    // itself; the copy above is used only for the offset test.
                    nOne = allocateNode(nPt1, null, loID, tol, true);
                    nID1 = nOne.mID;
                    Point3d dummy = nOne.RhinoPosition;
                    // When the allocated node snapped away from the requested point, the gap is
                    // kept as an end offset so the member still meets the drawn position.
                    if (dummy.DistanceTo(pt1CAD) > 0.001)
                        tempOffset = pt1CAD - dummy;
                }
            }
            else
            {
                // A positive id that matches no node leaves nOne null and keeps the given id.
                nOne = ActiveModel.Collections.Nodes[nID1];
                if(nOne != null)
                    nOne.Sequence++;
            }
            // The second end repeats the same steps as the first, but here the snap gap is tested
            // against tol.
            if (nodeIDTwo <= 0)
            {
                if (nPt2 != Point3d.Unset)
                {
                    Point3d pt2CAD = scaleTo * nPt2;
                    nTwo = allocateNode(nPt2, null, loID, tol, true);
                    nID2 = nTwo.mID;
                    Point3d dummy = nTwo.RhinoPosition;
                    if (dummy.DistanceTo(pt2CAD) > tol)
                        tempOffsetOff = pt2CAD - dummy;
                    
                }
            }
            else
            {
                nTwo = ActiveModel.Collections.Nodes[nID2];
                if (nTwo != null)
                    nTwo.Sequence++;
            }
            // An orientation id of zero or less becomes 0, which later selects the orientation
            // point, default-vector or plain-angle branch.
            if (nodeIDOrient <= 0)
                orientNodeID = 0;
            // A centreline curve overrides both end ids and points that were given.
            if (cl != null)
            {
                CLPt = cl.PointAtStart;
                nOne = allocateNode(CLPt, null, loID, tol, true);
                nID1 = nOne.mID;
                Point3d dummy2 = nOne.RhinoPosition;
                // CLPt is scaled only after allocateNode has received the unscaled curve point, so
                // the offset test compares the scaled copy with the node's RhinoPosition.
                CLPt *= GGRhino.GGRhino.mScaleFromCAD;
                if (dummy2.DistanceTo(CLPt) > tol)
                    tempOffset = CLPt - dummy2;
                
                CLPt = cl.PointAtEnd;
                nTwo = allocateNode(CLPt, null, loID, tol, true);
                nID2 = nTwo.mID;
                dummy2 = nTwo.RhinoPosition;
                CLPt *= GGRhino.GGRhino.mScaleFromCAD;
                if (dummy2.DistanceTo(CLPt) > tol)
                    tempOffsetOff = CLPt - dummy2;
            }
            // A zero-length member is refused, and the usage counts taken above are handed back
            // before throwing.
            if (nID1 == nID2)
            {
                // The error text includes the shared node's position when that node exists, and an
                // empty string otherwise.
                StructNode p = ActiveModel.Collections.Nodes[nID1];
                string check = "";
                if(p != null)
                    check = p.RhinoPosition.ToString();
                // If either end was neither allocated nor found, nOne or nTwo is null here.
                nOne.Sequence--;
                nTwo.Sequence--;
                throw new Exception(StringTable.GetString(17801) + nID1.ToString() + StringTable.GetString(17883) + check);
            }
            // mSection and mOrientNode are set before AddMember, while the orientation branches
            // run afterwards and read the added member's axis line.
            m.mSection = prop;
            m.mOrientNode = orientNodeID;
            // Offsets no larger than the model offset tolerance are dropped; existing offsets are
            // added to rather than replaced.
            if (tempOffset.IsValid && tempOffset.Length > ActiveModel.OffsetTolerance)
            {
                if (tempOffsetOff.IsValid && tempOffsetOff.Length > ActiveModel.OffsetTolerance)
                {
                    if (m.mOffsets == null)
                        m.mOffsets = new Vector3d[2] { tempOffset, tempOffsetOff };
                    else
                    {
                        // Example: an existing start offset of (0,0,0.1) plus a new gap of
                        // (0.05,0,0) stores (0.05,0,0.1); an invalid stored offset counts as zero.
                        m.mOffsets[0] = tempOffset + (m.mOffsets[0].IsValid ? m.mOffsets[0] : Vector3d.Zero);
                        m.mOffsets[1] = tempOffsetOff + (m.mOffsets[1].IsValid ? m.mOffsets[1] : Vector3d.Zero);
                    }
                }
                else
                {
                    if (m.mOffsets == null)
                        m.mOffsets = new Vector3d[2] { tempOffset, Vector3d.Zero };
                    else
                        m.mOffsets[0] = tempOffset + (m.mOffsets[0].IsValid ? m.mOffsets[0] : Vector3d.Zero);
                }
            }
            else if (tempOffsetOff.IsValid && tempOffsetOff.Length > ActiveModel.OffsetTolerance)
            {
                if (m.mOffsets == null)
                    m.mOffsets = new Vector3d[2] { Vector3d.Zero, tempOffsetOff };
                else
                    m.mOffsets[1] = tempOffsetOff + (m.mOffsets[1].IsValid ? m.mOffsets[1] : Vector3d.Zero);
            }
            // The resolved end ids are assigned just before AddMember, so the member enters the
            // collection with its final nodes.
            m.mNodes = new int[2] { nID1, nID2 };
            ActiveModel.Collections.AddMember(m);
            // Orientation is chosen in this order: an orientation node, then a valid orientation
            // point, then a NaN angle that asks for a default vector, and finally the angle
            // itself. With an angle near zero the node id set earlier stays in place.
            if (orientNodeID != 0)
            {
                // With an orientation node, a non-zero angle switches to an orientation point and
                // clears the node reference.
                if (Math.Abs(angle) > 0.001)
                {
                    m.mOrientNode = 0;
                    // The orientation node's position and the angle together give the orientation
                    // point that replaces the cleared node reference.
                    m.SetOrientationPoint(ActiveModel.Collections.Nodes[orientNodeID].RhinoPosition, angle);
                }
            }
            else if (ptOrient.IsValid)
            {
                // The target point is projected to be perpendicular to the member axis. If the
                // result lies along a global axis within 0.001, it is stored as a vector;
                // otherwise the raw point is used.
                double gg = 0.001;
                Line base_line = m.AxisLine();
                Vector3d v1ye = base_line.To - base_line.From;
                // The target point is scaled into the same units as the axis line before the
                // difference from the start is taken.
                Vector3d v2ye = ptOrient * GGRhino.GGRhino.mScaleFromCAD - base_line.From;
                // The two cross products remove the part of the target along the axis. Example: an
                // axis of (1,0,0) and a target offset of (1,0,1) give (0,1,0) first and then
                // (0,0,1).
                Vector3d v3ye = Vector3d.CrossProduct(v2ye, v1ye);
                v2ye = Vector3d.CrossProduct(v1ye, v3ye);
                v2ye.Unitize();
                // IsParallelTo returns 1 for parallel and -1 for antiparallel within the
                // tolerance, so either sign counts as lying along that global axis.
                int y_angle_par = v2ye.IsParallelTo(Vector3d.ZAxis, gg);
                if (y_angle_par == 1 || y_angle_par == -1)
                    m.OrientationVector = v2ye;
                else
                {
                    y_angle_par = v2ye.IsParallelTo(Vector3d.YAxis, gg);
                    if (y_angle_par == 1 || y_angle_par == -1)
                        m.OrientationVector = v2ye;
                    else
                    {
                        y_angle_par = v2ye.IsParallelTo(Vector3d.XAxis, gg);
                        if (y_angle_par == 1 || y_angle_par == -1)
                            m.OrientationVector = v2ye;
                        else
                            m.SetOrientationPoint(ptOrient * scaleTo, angle);
                    }
                }
            }
            else if(Double.IsNaN(angle))
            {
                // A NaN angle asks for a default: global Z, unless the member runs within one
                // degree of vertical, in which case global X is used.
                Line l = m.AxisLine();
                Vector3d v1 = l.From - l.To;
                if (Vector3d.ZAxis.IsParallelTo(v1, 0.017453292519943295) == 0)
                    m.OrientationVector = Vector3d.ZAxis;
                else
                    m.OrientationVector = Vector3d.XAxis;
            }
            else
                m.OrientationAngle = angle;
            // setAtts runs last. For this member type it also sets ElementType by casting
            // atts.mType.
            m.setAtts(atts);
            return m;
        }
        public static IStructBeam duplicateBeam(IStructBeam elem)
        {
            // Prefers the stored member, so the Member copy constructor carries over its element
            // type and its five trailing values.
            Structure.SpaceGass.Member sn = ActiveModel.Collections.Members[elem.ID];
            if (sn != null)
                return new Structure.SpaceGass.Member(sn);
            return new Structure.SpaceGass.Member(elem);
        }
        public static StructNode TransformNode(IStructNode node, int loNode, Transform xform, double tol)
        {
            string result = "";
            if (Licensing.LicenseManager.VerifyAdvancedLicense(ref result) != Licensing.LicenseStatus.Valid)
            {
                if (LICENSED)
                    InvalidLicense();
                throw new Exception(result + StringTable.GetString(17221) + ProductInfo.ProductName);
            }
            // Any exception after the licence check, including a failed allocation, is swallowed
            // and gives null.
            try
            {
                StructNode sn = ActiveModel.Collections.Nodes[node.ID];
                if (sn == null)
                    return null;
                // The point moves into CAD space, takes the caller's transform and comes back, so
                // xform is always applied in CAD units.
                Point3d pt = sn.RhinoPosition;
                pt.Transform(GGRhino.GGRhino.mXformToCAD);
                pt.Transform(xform);
                pt.Transform(GGRhino.GGRhino.mXformFromCAD);
                // The new node keeps the old node's colour, restraint, support, name and
                // constraint axis. scaleToSI is false because the point is already in solver
                // space.
                StructNodeAttributes atts = new StructNodeAttributes(sn.mColour, sn.restraintValue, sn.supportValue, sn.mName, sn.ConstraintAxis, loNode);
                return allocateNode(pt, atts, loNode, tol, false);
            }
            catch (Exception) { }
            return null;
        }
        public static IStructBeam TransformBeam(int id, int loId, int loNode, int group, Transform xform, double tol)
        {
            string result = "";
            if (Licensing.LicenseManager.VerifyAdvancedLicense(ref result) != Licensing.LicenseStatus.Valid)
            {
                if (LICENSED)
                    InvalidLicense();
                throw new Exception(result + StringTable.GetString(16544) + ProductInfo.ProductName);
            }
            try
            {
                Structure.SpaceGass.Member sn = ActiveModel.Collections.Members[id];
                if (sn == null)
                    return null;
                // The copy starts with all of the source member's data; only its id, optional
                // group, end nodes and orientation are changed below.
                Structure.SpaceGass.Member nm = new Structure.SpaceGass.Member(sn);
                // loId is where the id search starts. A group of zero or less keeps the source
                // member's group.
                nm.mID = ActiveModel.Collections.Members.NextId(loId);
                if (group > 0)
                    nm.mGroup = group;
                StructNode n = ActiveModel.Collections.Nodes[nm.mNodes[0]];
                if (n == null)
                    return null;
                Point3d ptTransform = n.RhinoPosition;
                ptTransform.Transform(GGRhino.GGRhino.mXformToCAD);
                ptTransform.Transform(xform);
                ptTransform.Transform(GGRhino.GGRhino.mXformFromCAD);
                // The transformed start point is kept in inter for the orientation vector below,
                // while TransformNode transforms the node again on its own.
                Point3d inter = ptTransform;
                // Each transformed end goes through allocateNode, so it may merge with an existing
                // node within tol.
                nm.mNodes[0] = TransformNode(n, loNode, xform, tol).ID;
                n = ActiveModel.Collections.Nodes[nm.mNodes[1]];
                if (n == null)
                    return null;
                nm.mNodes[1] = TransformNode(n, loNode, xform, tol).ID;
                // The member is added to the collection before its orientation is set. An
                // orientation node is transformed in the same way as the end nodes.
                ActiveModel.Collections.AddMember(nm);
                if (nm.mOrientNode > 0)
                {
                    n = ActiveModel.Collections.Nodes[nm.mOrientNode];
                    nm.mOrientNode = TransformNode(n, loNode, xform, tol).ID;
                }
                else
                {
                    // Without an orientation node, the local z tip is moved by the same transform
                    // and the new orientation is taken from the transformed start node.
                    Plane p1 = sn.OrientationPlane();
                    ptTransform = GGRhino.GGRhino.mScaleToCAD * (p1.Origin + p1.ZAxis);
                    ptTransform.Transform(xform);
                    ptTransform = GGRhino.GGRhino.mScaleFromCAD * ptTransform;
                    Vector3d v1 = ptTransform - inter;
                    nm.SetOrientation(v1, 0);
                }
                return nm;
            }
            catch (Exception) { }
            // A licence failure throws, but every later exception, and any missing node, returns
            // null.
            return null;
        }

        public static Guid bakeElement(RhinoDoc rhinoDoc, IStructElement elem)
        {
            bool sdisp = GGRhinoUtil.Instance.EventWatcher.IsEnabled();
            GGRhinoUtil.Instance.EventWatcher.Disable();
            // A member missing from the model is built from the interface data and added before
            // baking.
            Structure.SpaceGass.Member m = ActiveModel.Collections.Members[elem.ID];
            if (m == null)
            {
                m = new Structure.SpaceGass.Member(elem);
                ActiveModel.Collections.AddMember(m);
            }
            if (!StructureModel.LayerManager.IsInitialized)
                StructureModel.LayerManager.Initialize(rhinoDoc, ActiveModel, true, false);

            // End nodes that are already in the document are skipped; only those that are missing
            // get baked.
            StructNode n = ActiveModel.Collections.Nodes[m.mNodes[0]];
            if (n != null && !n.IsInDocument)
                bakeNode(rhinoDoc, n);
            n = ActiveModel.Collections.Nodes[m.mNodes[1]];
            if (n != null && !n.IsInDocument)
                bakeNode(rhinoDoc, n);
            // The member goes on the layer manager's element layer, which is why the manager is
            // initialised first.
            m.BakeToDocument(rhinoDoc, StructureModel.LayerManager.ElementLayer.LayerIndex);
            if (StructureModel.Settings.optDraw3D)
            {
                // A section missing from the collection is registered before meshing.
                if (ActiveModel.Collections.Sections[m.mSection] == null)
                {
                    SGSect s = new SGSect(m.mSection);
                    ActiveModel.Collections.Sections.Add(s);
                }
                m.BakeMesh(rhinoDoc);
            }
            GGRhinoUtil.Instance.EventWatcher.Enabled = sdisp;

            return m.Guid;
        }
        public static void releaseElement(int id)
        {
            try
            {
                Structure.SpaceGass.Member m = ActiveModel.Collections.Members[id];
                List<int> nodes = new List<int>();
                if (m != null)
                {
                    // End ids are collected before RemoveMember. Each is then passed to the public
                    // releaseNode(int), which removes any node found under that id.
                    nodes.AddRange(m.mNodes);
                    ActiveModel.Collections.RemoveMember(m, false);
                }
                foreach (int nID in nodes)
                    releaseNode(nID);
            }
            catch (Exception ex)
            {
                ggBasic.printMessage(StringTable.GetString(16427) + id.ToString() + StringTable.GetString(16392) + ex.Message + StringTable.GetString(16392) + ex.StackTrace);
            }
        }

        #endregion
        #region StructLine
        public static IStructLine allocateLine(int nodeIDOne, int nodeIDTwo, Point3d nPt1, Point3d nPt2, Curve cl, LineAttributes atts)
        {
            string result = "";
            if (Licensing.LicenseManager.VerifyLicense(ref result) != Licensing.LicenseStatus.Valid)
            {
                if (LICENSED)
                    InvalidLicense();
                throw new Exception(result + StringTable.GetString(16398) + ProductInfo.ProductName);
            }
            try
            {
                // Point ends are scaled with GetScaleFromCAD, while the curve branch below uses
                // the full CAD transform.
                double scaleTo = GGRhino.GGRhino.GetScaleFromCAD();
                int nID1 = nodeIDOne;
                int nID2 = nodeIDTwo;
                int orientNodeID = 0;
                // Only FindOrAddNode is used here, with the collection's own tolerance; tol is not
                // passed.
                int loID = ActiveModel.Collections.Nodes.NextId(atts.mLoNodeID);
                bool flag = false;
                if (nodeIDOne <= 0 && nPt1 != Point3d.Unset)
                {
                    Point3d pt1 = new Point3d(nPt1.X * scaleTo, nPt1.Y * scaleTo, nPt1.Z * scaleTo);
                    StructNode sn = ActiveModel.Collections.FindOrAddNode(pt1, ref loID, out flag);
                    nID1 = sn.mID;
                    // Each resolved end node's usage count is raised by one, whether it was found
                    // or newly added.
                    sn.Sequence++;
                }
                if (nodeIDTwo <= 0 && nPt2 != Point3d.Unset)
                {
                    Point3d pt2 = new Point3d(nPt2.X * scaleTo, nPt2.Y * scaleTo, nPt2.Z * scaleTo);
                    StructNode sn = ActiveModel.Collections.FindOrAddNode(pt2, ref loID, out flag);
                    nID2 = sn.mID;
                    sn.Sequence++;
                }
                // A curve replaces any ids or points given for the ends. The curve is duplicated
                // first, so the caller's curve is not transformed.
                if (cl != null)
                {
                    Curve tempCurve = cl.DuplicateCurve();
                    tempCurve.Transform(GGRhino.GGRhino.mXformFromCAD);

                    StructNode sn = ActiveModel.Collections.FindOrAddNode(tempCurve.PointAtStart, ref loID, out flag);
                    nID1 = sn.mID;
                    sn.Sequence++;
                    sn = ActiveModel.Collections.FindOrAddNode(tempCurve.PointAtEnd, ref loID, out flag);
                    nID2 = sn.mID;
                    sn.Sequence++;
                }
                // orientNodeID is always 0 here, so both checks reduce to rejecting a line whose
                // ends coincide.
                if (nID1 == nID2 && orientNodeID == 0)
                    return null;
                if (orientNodeID == nID1 || orientNodeID == nID2)
                    return null;
                // An existing line between the same nodes is returned instead of adding a
                // duplicate.
                StructLine l = ActiveModel.Collections.Nodes[nID1].FindLine(nID2);
                if (l != null)
                    return l;
                // A new line takes an id from Lines.NextId starting at the low id, which is at
                // least 1.
                l = new StructLine(ActiveModel.Collections.Lines.NextId(Math.Max(1, atts.mLoID)));
                l.mNodeIds = new int[2] { nID1, nID2 };
                ActiveModel.Collections.AddLine(l);
                return l;
            }
            catch (Exception e)
            {
                // Exceptions, such as an end id that matches no node, print their message and
                // return null; the licence failure above throws instead.
                ggBasic.printMessage(e.Message);
            }
            return null;
        }
        public static IStructLine duplicateLine(IStructLine line)
        {
            // Same pattern as duplicateNode, but it uses the Lines collection.
            StructLine sn = ActiveModel.Collections.Lines[line.ID];
            if (sn != null)
                return new StructLine(sn);
            return new StructLine(line);
        }
        public static Guid bakeLine(RhinoDoc rhinoDoc, IStructLine elem)
        {
            bool sdisp = GGRhinoUtil.Instance.EventWatcher.IsEnabled();
            StructLine m = ActiveModel.Collections.Lines[elem.ID];
            if (m == null)
            {
                m = new StructLine(elem);
                ActiveModel.Collections.AddLine(m);
            }
            if (!StructureModel.LayerManager.IsInitialized)
                StructureModel.LayerManager.Initialize(rhinoDoc, ActiveModel, true, false);
            m.AddToDocument(rhinoDoc);
            // The watcher is not disabled here. Both end nodes are baked whenever they are found,
            // and each bakeNode call disables the watcher and restores it around its own work.
            StructNode n = ActiveModel.Collections.Nodes[m.mNodeIds[0]];
            if (n != null)
                bakeNode(rhinoDoc, n);
            n = ActiveModel.Collections.Nodes[m.mNodeIds[1]];
            if (n != null)
                bakeNode(rhinoDoc, n);
            GGRhinoUtil.Instance.EventWatcher.Enabled = sdisp;
            return m.Guid;
        }
        public static void releaseCurve(int id)
        {
            try
            {
                ActiveModel.Collections.RemoveCurve(id);
            }
            catch (Exception ex)
            {
                ggBasic.printMessage(StringTable.GetString(16692) + id.ToString() + StringTable.GetString(16656) + ex.Message + StringTable.GetString(16656) + ex.StackTrace);
            }
        }
        #endregion
        #region StructFE

        public static Guid bakeFE(RhinoDoc rhinoDoc, IStructFiniteElement elem)
        {
            bool sdisp = GGRhinoUtil.Instance.EventWatcher.IsEnabled();
            AreaElement fe = ActiveModel.Collections.AreaElements[elem.ID];
            if (fe == null)
            {
                fe = new AreaElement(elem);
                ActiveModel.Collections.AddArea(fe);
            }
            if (!StructureModel.LayerManager.IsInitialized)
                StructureModel.LayerManager.Initialize(rhinoDoc, ActiveModel, true, false);
            fe.BakeToDocument(rhinoDoc, StructureModel.LayerManager.ElementLayer.LayerIndex);
            // GetUpperBound(0) is the last index, so the loop covers every corner node, whether
            // there are three or four, looking each one up and baking it.
            for (int wi = 0; wi <= fe.mNodes.GetUpperBound(0); wi++)
            {
                StructNode n = ActiveModel.Collections.Nodes[fe.mNodes[wi]];
                bakeNode(rhinoDoc, n);
            }
            // The extruded mesh is added only when the 2D extrusion setting is on.
            if (StructureModel.Settings.optExtrude2d)
                fe.BakeMesh(rhinoDoc);
            GGRhinoUtil.Instance.EventWatcher.Enabled = sdisp;
            return fe.Guid;
        }
        public static List<IStructFiniteElement> MeshGenFE(List<int> propIDs, Mesh mesh, StructElem.StructFiniteElemAtts atts, out List<StructNode> nodes,  bool triangulate, List<Vector3d> orientations, List<double> rotAngles, IStructNode orientNode, out Mesh reshapedFaces)
        {
            string result = "";
            if (Licensing.LicenseManager.VerifyLicense(ref result) != Licensing.LicenseStatus.Valid)
            {
                if (LICENSED)
                    InvalidLicense();
                throw new Exception(result + StringTable.GetString(16740) + ProductInfo.ProductName);
            }
            reshapedFaces = new Mesh();
            nodes = new List<StructNode>();
            // A null or empty property list returns null, but both out values have already been
            // assigned by this point.
            if(propIDs == null || propIDs.Count == 0)
                return null;
            List<double> orient = new List<double>();
            if(rotAngles != null)
                orient = rotAngles;
            List<Vector3d> orientCAD = new List<Vector3d>();
            if(orientations != null)
                orientCAD = orientations;
            // Node allocation starts from the low node id, raised to at least 1, and loID moves
            // forward through the ref argument.
            int loID = Math.Max(1,atts.mLowNodeID);
            int NodeCount = mesh.Vertices.Count;
            int propID = propIDs[0];
            int[] nIDs = new int[NodeCount];
            List<IStructFiniteElement> FEs = new List<IStructFiniteElement>(mesh.Faces.Count);
            bool flag = false;
            double scale = GGRhino.GGRhino.mScaleFromCAD;
            // The coincidence tolerance is scaled by the same factor as the vertex coordinates.
            double coincTol = atts.mCoincTol * scale;
            for (int wi = 0; wi < NodeCount; wi++)
            {
                Point3f dummy = mesh.Vertices[wi];
                // Every mesh vertex becomes a node allocated with coincTol, and nIDs maps each
                // vertex index to the resulting node id.
                StructNode sn = ActiveModel.Collections.AllocateNode(new Point3d(dummy.X * scale, dummy.Y * scale, dummy.Z * scale), ref loID, coincTol, out flag);
                sn.Sequence++;
                nodes.Add(sn);
                nIDs[wi] = sn.ID;
            }
            // From here on NodeCount holds the face count instead of the vertex count.
            NodeCount = mesh.Faces.Count;
            Vector3d orientationVector = Vector3d.Unset;
            IStructFiniteElement extraTri;
            for (int w1 = 0; w1 < NodeCount; w1++)
            {
                // Per-face lists may be shorter than the face count. Missing property ids repeat
                // the last one, missing angles become 0 and missing vectors become unset.
                if (w1 < propIDs.Count)
                    propID = propIDs[w1];
                // atts.mAngle is overwritten for every face, so the caller's attribute object ends
                // up holding the last face's angle.
                atts.mAngle = (w1 < orient.Count ? orient[w1] : 0);
                if (w1 < orientCAD.Count)
                    orientationVector = orientCAD[w1];
                else
                    orientationVector = Vector3d.Unset;
                MeshFace mf = mesh.Faces.GetFace(w1);
                // For a triangle face the mesh repeats C as D, so allocateFE receives a duplicate
                // fourth id and builds a triangle.
                int na = mf.A, nb = mf.B, nc = mf.C, nd = mf.D;
                extraTri = null;
                // All four corner ids are known, so the point arguments are unset. The property
                // and angle come from the per-face values chosen above.
                FEs.Add(allocateFE(propID, nIDs[na], nIDs[nb], nIDs[nc], nIDs[nd], Point3d.Unset, Point3d.Unset, Point3d.Unset, Point3d.Unset, orientNode, orientationVector, atts.mAngle, ref extraTri, atts, triangulate));
                // A non-null extraTri means allocateFE split the quad. Both triangles are
                // returned, and the quad is drawn into reshapedFaces.
                if (extraTri != null)
                {
                    FEs.Add(extraTri);
                    Point3f ptA = mesh.Vertices[na];
                    Point3f ptB = mesh.Vertices[nb];
                    Point3f ptC = mesh.Vertices[nc];
                    Point3f ptD = mesh.Vertices[nd];
                    // The preview quad is shrunk to 90% about its centroid so that split faces
                    // show apart from their neighbours in the returned mesh.
                    Transform xform = Transform.Scale(new Point3f((ptA.X + ptB.X + ptC.X + ptD.X) / 4, (ptA.Y + ptB.Y + ptC.Y + ptD.Y) / 4, (ptA.Z + ptB.Z + ptC.Z + ptD.Z) / 4), 0.9);
                    Point3d pt1 = new Point3d(ptA.X, ptA.Y, ptA.Z);
                    Point3d pt2 = new Point3d(ptB.X, ptB.Y, ptB.Z);
                    Point3d pt3 = new Point3d(ptC.X, ptC.Y, ptC.Z);
                    Point3d pt4 = new Point3d(ptD.X, ptD.Y, ptD.Z);
                    pt1.Transform(xform);
                    pt2.Transform(xform);
                    pt3.Transform(xform);
                    pt4.Transform(xform);
                    // One colour is added per vertex, so the colour list stays the same length as
                    // the vertex list.
                    System.Drawing.Color col = System.Drawing.Color.Red;
                    int iCnt = reshapedFaces.Vertices.Count;
                    reshapedFaces.Vertices.Add(pt1);
                    reshapedFaces.Vertices.Add(pt2);
                    reshapedFaces.Vertices.Add(pt3);
                    reshapedFaces.Vertices.Add(pt4);
                    reshapedFaces.VertexColors.Add(col);
                    reshapedFaces.VertexColors.Add(col);
                    reshapedFaces.VertexColors.Add(col);
                    reshapedFaces.VertexColors.Add(col);
                    // Four vertices are appended for each split face, so iCnt to iCnt+3 index
                    // exactly the ones just added.
                    reshapedFaces.Faces.AddFace(iCnt,iCnt+1,iCnt+2,iCnt+3);
                }
            }
            // A null mesh means no face was split.
            if(reshapedFaces.Vertices.Count == 0)
                reshapedFaces = null;
            return FEs;
        }
        public static List<IStructFiniteElement> MeshFacetedBrep(int propID, Brep facetedBrep, StructElem.StructFiniteElemAtts atts, List<Point3d> points, double edgeLength, out List<StructNode> nodes, bool allowNewVertex)
        {
            string log = "";
            if (Licensing.LicenseManager.VerifyLicense(ref log) != Licensing.LicenseStatus.Valid)
            {
                if (LICENSED)
                    InvalidLicense();
                throw new Exception(log + StringTable.GetString(24561) + ProductInfo.ProductName);
            }
            // The fallback tolerances, 1e-5 and one degree, apply only when there is no active
            // document.
            double tol = 0.00001;
            double angleTol = 0.017453292519943295;
            RhinoDoc rdoc = RhinoDoc.ActiveDoc;
            if (rdoc != null)
            {
                tol = rdoc.ModelAbsoluteTolerance;
                angleTol = rdoc.ModelAngleToleranceRadians;
            }
            // Edges closer than a tenth of edgeLength are treated as coincident, and the
            // document's angle tolerance and the new-vertex choice go into the mesh options.
            Mesh mesh = MeshUtility.CreateMeshFromFacetedBrep(facetedBrep, points, edgeLength, new MeshUtility.MeshOptions(tol) { EdgeCoincidenceTolerance = edgeLength / 10, AngleTolerance = angleTol, AllowNewVertices = allowNewVertex, MeshDominantOverPoints = true }, ref log);
            // A failed mesh throws, carrying the log text produced by the mesher.
            if (mesh == null)
                throw new Exception(log);
            Mesh reshapeMesh = new Mesh();
            // The whole mesh becomes elements with one property, no per-face orientation and no
            // splitting, and the preview mesh output is discarded.
            return MeshGenFE(new List<int>() {propID}, mesh, atts, out nodes, false, new List<Vector3d>(), new List<double>(), null, out reshapeMesh);
        }
        public static IStructFiniteElement allocateFE(int propID, int nodeIDOne, int nodeIDTwo, int nodeIDThree, int nodeIDFour, Point3d pt1, Point3d pt2, Point3d pt3, Point3d pt4, IStructNode orientNode, Vector3d direction, double orientAngle, ref IStructFiniteElement triAdditional, StructElem.StructFiniteElemAtts atts, bool triangulate)
        {
            PrimaryMethodCheck();
            try
            {
                // A corner id of zero or less means the corner is given by a point. The point is
                // scaled, found or added, and then replaced by the node's stored position, so the
                // shape tests use node locations.
                int nodeOneID = nodeIDOne, nodeTwoID = nodeIDTwo, nodeThreeID = nodeIDThree;
                double scaleTo = GGRhino.GGRhino.mScaleFromCAD;
                int nodeFourID = nodeIDFour;
                // loID is passed by ref, so each FindOrAddNode call can move the starting id used
                // for the next corner.
                int loID = atts.mLowNodeID;
                int loPropID = atts.mLowID;
                // bl becomes false when a positive id matches no node, because that corner then
                // has no position for the geometry tests.
                bool bl = true;
                bool flag = false;
                AreaElement newFE = null, extraTri = null;
                if (nodeOneID <= 0)
                {
                    if (pt1 != Point3d.Unset)
                    {
                        Point3d pt1CAD = new Point3d(pt1.X * scaleTo, pt1.Y * scaleTo, pt1.Z * scaleTo);
                        StructNode sn = ActiveModel.Collections.FindOrAddNode(pt1CAD, ref loID, out flag);
                        nodeOneID = sn.mID;
                        sn.Sequence++;
                        pt1 = sn.RhinoPosition;
                    }
                }
                else
                {
                    StructNode sn = ActiveModel.Collections.Nodes[nodeOneID];
                    if(sn != null)
                        pt1 = sn.RhinoPosition;
                    else
                        bl = false;
                }
                if (nodeTwoID <= 0)
                {
                    if (pt2 != Point3d.Unset)
                    {
                        Point3d pt2CAD = new Point3d(pt2.X * scaleTo, pt2.Y * scaleTo, pt2.Z * scaleTo);
                        StructNode sn = ActiveModel.Collections.FindOrAddNode(pt2CAD, ref loID, out flag);
                        nodeTwoID = sn.mID;
                        sn.Sequence++;
                        pt2 = sn.RhinoPosition;
                    }
                }
                else
                {
                    StructNode sn = ActiveModel.Collections.Nodes[nodeTwoID];
                    if (sn != null)
                        pt2 = sn.RhinoPosition;
                    else
                        bl = false;
                }
                if (nodeThreeID <= 0)
                {
                    if (pt3 != Point3d.Unset)
                    {
                        Point3d pt3CAD = new Point3d(pt3.X * scaleTo, pt3.Y * scaleTo, pt3.Z * scaleTo);
                        StructNode sn = ActiveModel.Collections.FindOrAddNode(pt3CAD, ref loID, out flag);
                        nodeThreeID = sn.mID;
                        sn.Sequence++;
                        pt3 = sn.RhinoPosition;
                    }
                }
                else
                {
                    StructNode sn = ActiveModel.Collections.Nodes[nodeThreeID];
                    if (sn != null)
                        pt3 = sn.RhinoPosition;
                    else
                        bl = false;
                }
                // A fourth id equal to the first or third is treated as a repeated corner, which
                // later makes the element a triangle.
                if (nodeFourID <= 0 && nodeFourID != nodeOneID && nodeFourID != nodeThreeID)
                {
                    if (pt4 != Point3d.Unset)
                    {
                        Point3d pt4CAD = new Point3d(pt4.X * scaleTo, pt4.Y * scaleTo, pt4.Z * scaleTo);
                        StructNode sn = ActiveModel.Collections.FindOrAddNode(pt4CAD, ref loID, out flag);
                        nodeFourID = sn.mID;
                        sn.Sequence++;
                        pt4 = sn.RhinoPosition;
                    }
                }
                else
                {
                    StructNode sn = ActiveModel.Collections.Nodes[nodeFourID];
                    if (sn != null)
                        pt4 = sn.RhinoPosition;
                    else
                        bl = false;
                }
                // The property is looked up once and shared by every element built below.
                Struct2DProp SP2D = ActiveModel.Collections.Props2D[propID];
                // A missing or repeated fourth node means a triangle, and a triangle with any two
                // equal corners is rejected and returns null.
                if (nodeFourID <= 0 || nodeThreeID == nodeFourID || nodeOneID == nodeFourID)
                {
                    if (nodeOneID == nodeTwoID || nodeOneID == nodeThreeID || nodeTwoID == nodeThreeID)
                        return null;
                    // On the triangle path, the orientation node, then a valid direction, then the
                    // bare angle set the element's orientation.
                    newFE =  new AreaElement(ActiveModel.Collections.AreaElements.NextId(loPropID), SP2D, new int[3] { nodeOneID, nodeTwoID, nodeThreeID });
                    ActiveModel.Collections.AddArea(newFE);
                    if (orientNode != null)
                    {
                        newFE.mOrientNode = orientNode.ID;
                        newFE.OrientationAngle = orientAngle;
                    }
                    else if(direction.IsValid)
                        newFE.SetOrientation(direction, orientAngle);
                    else
                        newFE.OrientationAngle = orientAngle;
                    newFE.mGroup = atts.mGroup;
                    newFE.mDummy = atts.mDummy;
                }
                else if(!triangulate)
                {
                    // Without triangulate, a quad is always kept with its four nodes, whatever its
                    // shape.
                    newFE = new AreaElement(ActiveModel.Collections.AreaElements.NextId(loPropID), SP2D, new int[4] { nodeOneID, nodeTwoID, nodeThreeID, nodeFourID });
                    ActiveModel.Collections.AddArea(newFE);
                    if (orientNode != null)
                    {
                        newFE.mOrientNode = orientNode.ID;
                        newFE.OrientationAngle = orientAngle;
                    }
                    else if (direction.IsValid)
                        newFE.SetOrientation(direction, orientAngle);
                    else
                        newFE.OrientationAngle = orientAngle;
                    newFE.mGroup = atts.mGroup;
                    newFE.mDummy = atts.mDummy;
                }
                else
                {
                    // The first element's id is taken before any test, so a split and a kept quad
                    // both start with the same id.
                    int feID = ActiveModel.Collections.AreaElements.NextId(loPropID);
                    // When a corner node id did not resolve, there are no positions to test, so
                    // the quad is kept whole rather than judged by its geometry.
                    if (!bl)
                    {
                        newFE = new AreaElement(feID, SP2D, new int[4] { nodeOneID, nodeTwoID, nodeThreeID, nodeFourID });
                        ActiveModel.Collections.AddArea(newFE);
                        if (orientNode != null)
                        {
                            newFE.mOrientNode = orientNode.ID;
                            newFE.OrientationAngle = orientAngle;
                        }
                        else if (direction.IsValid)
                            newFE.SetOrientation(direction, orientAngle);
                        else
                            newFE.OrientationAngle = orientAngle;
                        newFE.mGroup = atts.mGroup;
                        newFE.mDummy = atts.mDummy;
                        return newFE;
                    }
                    // l1 ends up as the longest of the four edges and is used to scale the
                    // out-of-plane test below.
                    double l1 = pt1.DistanceTo(pt2);
                    double ltemp = pt2.DistanceTo(pt3);
                    if (ltemp > l1)
                        l1 = ltemp;
                    ltemp = pt3.DistanceTo(pt4);
                    if (ltemp > l1)
                        l1 = ltemp;
                    ltemp = pt4.DistanceTo(pt1);
                    if (ltemp > l1)
                        l1 = ltemp;
                    // The plane through corners one, two and three is the reference, and the
                    // distance of corner four from it measures the warp.
                    Plane basePlane = new Plane(pt1, pt2,pt3);
                    Point3d crossP = basePlane.ClosestPoint(pt4);
                    // The first angle is at corner one, between its two edges. The chain then
                    // checks corners two, three and four and stops at the first one over the
                    // limit; a square has 90° at each corner and stays whole.
                    double a2 = Geometry.BasicOpenNurbs.calcAngleBetweenVectors(pt2 - pt1, pt4 - pt1);
                    bool flag1 = false;
                    // An interior corner above 3π/4 (135°) marks the quad as too distorted to
                    // keep; any one such corner sets flag1 and forces a split into two triangles.
                    if (a2 < obtuseAngleRad)
                    {
                        a2 = Geometry.BasicOpenNurbs.calcAngleBetweenVectors(pt3 - pt2, pt1 - pt2);
                        if (a2 < obtuseAngleRad)
                        {
                            a2 = Geometry.BasicOpenNurbs.calcAngleBetweenVectors(pt4 - pt3, pt2 - pt3);
                            if (a2 < obtuseAngleRad)
                            {
                                if (obtuseAngleRad < Geometry.BasicOpenNurbs.calcAngleBetweenVectors(pt1 - pt4, pt3 - pt4))
                                    flag1 = true;
                            }
                            else
                                flag1 = true;
                        }
                        else
                            flag1 = true;
                    }
                    else
                        flag1 = true;
                    // Out-of-plane distance of the fourth corner divided by the longest edge.
                    // Example: 0.02 off a plane with a longest edge of 1.0 gives 0.02, which is
                    // above the 0.01 limit and triggers the split.
                    double l0 = pt4.DistanceTo(crossP) / l1;
                    if (flag1 || l0 > 0.01)
                    {
                        // The second triangle takes the next free id after the first, so the pair
                        // keeps adjacent ids.
                        int feID2 = ActiveModel.Collections.AreaElements.NextId(feID + 1);
                        // The split runs along the shorter diagonal so that both triangles stay as
                        // compact as possible; ties use the 1-3 diagonal.
                        if (pt2.DistanceTo(pt4) < pt1.DistanceTo(pt3))
                        {
                            // Example: if the quad (0,0), (3,0), (3,1), (1,1) is split, diagonal
                            // 2-4 (about 2.24) is shorter than 1-3 (about 3.16), which gives
                            // triangles 1-2-4 and 2-3-4.
                            newFE = new AreaElement(feID, SP2D, new int[3] { nodeOneID, nodeTwoID, nodeFourID });
                            extraTri = new AreaElement(feID2, SP2D, new int[3] { nodeTwoID, nodeThreeID, nodeFourID });
                        }
                        else
                        {
                            newFE = new AreaElement(feID, SP2D, new int[3] { nodeOneID, nodeTwoID, nodeThreeID });
                            extraTri = new AreaElement(feID2, SP2D, new int[3] { nodeThreeID, nodeFourID, nodeOneID });
                        }
                        // Both triangles are added before either one is oriented, and the second
                        // is handed back through triAdditional.
                        ActiveModel.Collections.AddArea(newFE);
                        ActiveModel.Collections.AddArea(extraTri);
                        if (orientNode != null)
                        {
                            extraTri.mOrientNode = orientNode.ID;
                            extraTri.OrientationAngle = orientAngle;
                        }
                        else if (direction.IsValid)
                            extraTri.SetOrientation(direction, orientAngle);
                        else
                            extraTri.OrientationAngle = orientAngle;
                        triAdditional = extraTri;
                        extraTri.mGroup = atts.mGroup;
                        extraTri.mDummy = atts.mDummy;
                    }
                    else
                    {
                        // A flat, well-shaped quad is kept whole with all four nodes.
                        newFE = new AreaElement(feID, SP2D, new int[4] { nodeOneID, nodeTwoID, nodeThreeID, nodeFourID });
                        ActiveModel.Collections.AddArea(newFE);
                    }
                    // This orientation step serves both the first triangle of a split and a kept
                    // quad.
                    if (orientNode != null)
                    {
                        newFE.mOrientNode = orientNode.ID;
                        newFE.OrientationAngle = orientAngle;
                    }
                    else if (direction.IsValid)
                        newFE.SetOrientation(direction, orientAngle);
                    else
                        newFE.OrientationAngle = orientAngle;
                    newFE.mGroup = atts.mGroup;
                    newFE.mDummy = atts.mDummy;
                }
                return newFE;
            }
            catch (Exception) { }
            // A null result can mean a triangle with repeated corners or a caught exception; only
            // the licence failure throws.
            return null;
        }
        public static IStructFiniteElement duplicateFE(IStructFiniteElement elem)
        {
            // The cast selects the interface copy constructor for the stored element.
            AreaElement sn = ActiveModel.Collections.AreaElements[elem.ID];
            if (sn != null)
                return new AreaElement((IStructFiniteElement)sn);
            return new AreaElement(elem);
        }
        public static void releaseFE(int id)
        {
            try
            {
                AreaElement fe = ActiveModel.Collections.AreaElements[id];
                if (fe != null)
                {
                    // Node ids are copied before removal, because the element's node array is not
                    // read again after removal.
                    List<int> gID = fe.mNodes.ToList();
                    // The element is removed once with false, its node ids go to releaseNode(int),
                    // and then RemoveArea is called again with true.
                    ActiveModel.Collections.RemoveArea(fe, false);
                    foreach (int nID in gID)
                        releaseNode(nID);
                    ActiveModel.Collections.RemoveArea(fe, true);
                }
            }
            catch (Exception ex)
            {
                ggBasic.printMessage(StringTable.GetString(24428) + id.ToString() + StringTable.GetString(24392) + ex.Message + StringTable.GetString(24392) + ex.StackTrace);
            }
        }
        public static void releasePaths(List<int> ids)
        {
            // These release loops have no try block, so an exception for one id stops the loop and
            // reaches the caller.
            foreach (int i in ids)
                ActiveModel.Collections.Paths.Release(i, false);
        }
        public static UserVehicle allocateUserVehicle(string name, double width, List<VehicleAxle> axles)
        {
            PrimaryMethodCheck();
            try
            {
                // Vehicle ids start their search from 1. Any exception while building or adding
                // the vehicle returns null.
                UserVehicle ret = new UserVehicle(ActiveModel.Collections.Vehicles.NextId(1), name, width, axles);
                ActiveModel.Collections.Vehicles.Add(ret);
                return ret;
            }
            catch (Exception) { }
            return null;
        }
        public static void releaseUserVehicle(List<int> ids)
        {
            foreach (int i in ids)
                ActiveModel.Collections.Vehicles.Release(i, false);
        }
        public static void releaseMovingBridgeLoad(List<int> ids)
        {
            foreach (int i in ids)
                ActiveModel.Collections.MovingLoadScenarios.Release(i, false);
        }
        public static void releasePathLoad(List<int> ids)
        {
            foreach (int i in ids)
                ActiveModel.Collections.PathLoads.Release(i, false);
        }
        public static void releaseAlignments(List<int> ids)
        {
            foreach (int i in ids)
                ActiveModel.Collections.Alignments.Release(i, false);
        }
        #endregion
        #region StructList
        public static StructList allocateList(StructListType type, int loiD, string name, List<int> ids, System.Drawing.Color col)
        {
            PrimaryMethodCheck();
            // An empty id list returns null and creates no list.
            int num = ids.Count;
            switch (num == 0)
            {
                case true:
                    return null;
            }
            int id = ActiveModel.Collections.Lists.NextId(Math.Max(1, loiD));
            string listName;
            while (true)
            {
                listName = name;
                if (name == "")
                    listName = StringTable.GetString(23741) + id.ToString();
                break;
            }
            // The ids are joined with a string-table separator to form the list definition.
            string str = string.Join<int>(StringTable.GetString(23685), ids);
            StructList l = new StructList(id, listName, type, str, ActiveModel);
            // Initialize runs before the colour is set and the list is added to the collection.
            l.Initialize();
            while (true)
            {
                l.mColour = col;
                break;
            }
            ActiveModel.Collections.Lists.Add(l);
            return l;
        }

        public static List<int> expandList(StructList list)
        {
            PrimaryMethodCheck();
            
            // The active model's list collection is passed to ExpandIds along with the list.
            return list.ExpandIds(ActiveModel.Collections.Lists);
        }
        public static void bakeList(int id)
        {
            // Adds a new StructList rebuilt from the stored list's id, name, type and definition.
            // An unknown id does nothing.
            StructList s = ActiveModel.Collections.Lists[id];
            if(s != null)
                ActiveModel.Collections.Lists.Add(new StructList(s.mID, s.mName, s.Type, s.ListDefinition, ActiveModel));
        }
        public static void releaseList(int id)
        {
            try
            {
                ActiveModel.Collections.Lists.Release(id, false);
            }
            catch (Exception e)
            {
                ggBasic.printMessage(StringTable.GetString(23692) + id.ToString() + StringTable.GetString(23784) + e.Message + StringTable.GetString(23784) + e.StackTrace);
            }
        }
        #endregion
        #region StructLoad
        public static List<StructLoad> tribAreaLoads(List<IStructBeam> elements, List<TribLoadDefinition> loadings, List<StructLoadCase> cases, int maxFaceEdgeCount, double SIscale, Vector3d optLoadDir, bool projected, List<double> areas, List<Curve> tribAreaPerims, double tol)
        {
            string result = "";
            if (Licensing.LicenseManager.VerifyLicense(ref result) != Licensing.LicenseStatus.Valid)
            {
                if (LICENSED)
                    InvalidLicense();
                throw new Exception(result + StringTable.GetString(23805) + ProductInfo.ProductName);
            }
            int maxVertexCount = int.MaxValue;
            // A face edge limit of 2 or less means no limit.
            if (maxFaceEdgeCount > 2)
                maxVertexCount = maxFaceEdgeCount;
            SurfaceModeler tal = new SurfaceModeler(elements, ActiveModel, false, true, true, maxVertexCount);
            List<StructLoadNode> newLoads = tal.CreateNodeLoads(loadings, cases, optLoadDir, projected, SIscale, tribAreaPerims, areas, tol);
            List<StructLoad> ret = new List<StructLoad>(newLoads.Count);
            // Load ids continue past the highest existing id, in the order returned.
            int ID = ActiveModel.Collections.Loads.Last + 1;
            // Example: with Loads.Last at 41 and three new loads, the loads get ids 42, 43 and 44
            // in order.
            for (int wi = 0; wi < newLoads.Count; wi++)
            {
                StructLoad snl = newLoads[wi];
                snl.mID = ID++;
                ActiveModel.Collections.Loads.Add(snl);
                ret.Add(snl);
            }
            // Perimeter curves come back in solver units and are converted to CAD units in place.
            for (int wi = 0; wi < tribAreaPerims.Count; wi++)
            {
                Curve temp = tribAreaPerims[wi];
                if (temp != null)
                {
                    temp.Transform(GGRhino.GGRhino.mXformToCAD);
                    tribAreaPerims[wi] = temp;
                }
            }
            return ret;
        }
        public static List<StructLoad> tribAreaLoadsTwoWay(List<IStructBeam> elements, double pressure, StructLoadCase loadCase, Vector3d loadDir, double tol)
        {
            string result = "";
            if (Licensing.LicenseManager.VerifyLicense(ref result) != Licensing.LicenseStatus.Valid)
            {
                if (LICENSED)
                    InvalidLicense();
                throw new Exception(result + StringTable.GetString(23555) + ProductInfo.ProductName);
            }
            // Same id scheme as tribAreaLoads, but faces are limited to four vertices and the
            // loads come from one pressure in one case.
            int maxVertexCount = 4;

            SurfaceModeler tal = new SurfaceModeler(elements, ActiveModel, false, true, true, maxVertexCount);
            List<StructLoad> newLoads = tal.CreateTribLoads(pressure, loadCase.mID, loadDir, tol);
            int ID = ActiveModel.Collections.Loads.Last + 1;
            for (int wi = 0; wi < newLoads.Count; wi++)
            {
                StructLoad snl = newLoads[wi];
                snl.mID = ID++;
                ActiveModel.Collections.Loads.Add(snl);
            }
            // The returned list is the modeler's own list, now holding the assigned ids.
            return newLoads;
        }

        public static int allocateLoadCase(StructLoadCase lc)
        {
            PrimaryMethodCheck();
            // The case's own id is the starting point, raised to 1, and the final id is written
            // back into lc.
            int ID = ActiveModel.Collections.LoadCases.NextId(Math.Max(lc.mID, 1));
            lc.mID = ID;
            ActiveModel.Collections.LoadCases.Add(lc);
            return lc.mID;
        }
        public static int allocateAnalysisCase(StructAnalysisCase ac)
        {
            PrimaryMethodCheck();
            int ID = ActiveModel.Collections.AnalysisCases.NextId(Math.Max(1, ac.mID));
            ac.mID = ID;
            // Besides being added to the collection, the case is also attached to its task when
            // that task id exists.
            StructTask t = ActiveModel.Collections.Tasks[ac.TaskId];
            if (t != null)
                t.AnalysisCases.Add(ac);
            ActiveModel.Collections.AnalysisCases.Add(ac);
            return ac.mID;
        }
        public static void releaseAnalysisCase(int id)
        {
            ActiveModel.Collections.AnalysisCases.Release(id, false);
        }
        public static void releaseLoadCase(int id)
        {
            try
            {
                ActiveModel.Collections.LoadCases.Release(id, false);
            }
            catch (Exception ex)
            {
                ggBasic.printMessage(StringTable.GetString(24054) + id.ToString() + StringTable.GetString(24017) + ex.Message + StringTable.GetString(24017) + ex.StackTrace);
            }
        }
        public static StructObj allocateLoadCaseGroup(int loID, string name, List<int> cases)
        {
            PrimaryMethodCheck();
            LoadCaseGroup lcg = new LoadCaseGroup(ActiveModel.Collections.LoadCaseGroups.NextId(Math.Max(1, loID)), name, cases);
            ActiveModel.Collections.LoadCaseGroups.Add(lcg);
            return lcg;
        }
        public static void releaseCaseGroup(int id)
        {
            ActiveModel.Collections.LoadCaseGroups.Release(id, false);
        }
        public static StructLoadCaseCombination allocateCaseCombination(int loID, string name, List<int> cases, List<double> factors)
        {
            PrimaryMethodCheck();

            // The combination's id comes from the LoadCases sequence, and the combination is
            // stored in LoadCases.
            StructLoadCaseCombination lcg = new StructLoadCaseCombination(ActiveModel.Collections.LoadCases.NextId(Math.Max(1, loID)), name, cases, factors);
            ActiveModel.Collections.LoadCases.Add(lcg);
            return lcg;
        }
        public static void releaseCaseCombination(int id)
        {
            try
            {
                ActiveModel.Collections.CaseCombinations.Release(id, false);
            }
            catch (Exception ex)
            {
                ggBasic.printMessage(StringTable.GetString(23855) + id.ToString() + StringTable.GetString(23177) + ex.Message + StringTable.GetString(23177) + ex.StackTrace);
            }
        }
        public static void resetDatabase()
        {
            ActiveModel.Collections.Reset(false);
        }
        public static void clearLoads(List<int> existing)
        {
            try
            {
                // One try block covers the whole loop, so a failing id stops any further releases.
                foreach (int i in existing)
                    ActiveModel.Collections.Loads.Release(i, false);
            }
            catch (Exception ex)
            {
                ggBasic.printMessage(StringTable.GetString(23183) + ex.Message + StringTable.GetString(23269) + ex.StackTrace);
            }
        }
        public static SGSect findSection(string name)
        {
            return ActiveModel.Collections.Sections.getByName(name);
        }
        public static StructMaterial findMaterial(string name)
        {
            return ActiveModel.Collections.Materials.getByName(name);
        }
        public static SGSect allocateSection(StructBaseProperties profile, string name, StructMaterial material, StructPropSec.Parameters prms)
        {
            PrimaryMethodCheck();
            // A missing name takes the profile's title. A name starting with either string-table
            // prefix is parsed, and its title replaces it when parsing succeeds.
            if (string.IsNullOrEmpty(name))
                name = profile.Title;
            else if (name.StartsWith(StringTable.GetString(23275)) || name.StartsWith(StringTable.GetString(9985)))
            {
                StructBaseProperties sn = StructBaseProperties.Parse(name);
                if (sn != null)
                    name = sn.Title;
            }
            SGSect s = new SGSect(ActiveModel.Collections.Sections.NextSectionId(prms.LowId), name, material, prms);
            StructBaseProperties bp = profile;
            // A non-null profile is stored as it is. SetProfile is tried only when profile is
            // null, and if it fails the method returns null without adding anything.
            if (bp != null)
            {
                s.Properties = bp;
                ActiveModel.Collections.Sections.Add(s);
                return s;
            }
            else if(s.SetProfile(profile, name, 1))
            {
                ActiveModel.Collections.Sections.Add(s);
                return s;
            }
            return null;
        }
        public static SGSect allocateSection(string profile, string name, StructMaterial material, StructPropSec.Parameters prms)
        {
            PrimaryMethodCheck();
            // The section id is taken first, before any check that can throw or return null.
            int sect = ActiveModel.Collections.Sections.NextSectionId(prms.LowId);
            StructBaseProperties temp = null;
            // An empty profile string builds properties from the name. Otherwise the string is
            // parsed, and if parsing succeeds with no name given, the profile text becomes the
            // name.
            if (string.IsNullOrEmpty(profile))
                temp = new StructBaseProperties(name);
            else
            {
                temp = StructBaseProperties.Parse(profile);
                if (temp != null && string.IsNullOrEmpty(name))
                    name = profile;
            }
            // When no name can be found at all, the method throws.
            if (string.IsNullOrEmpty(name))
                throw new Exception(StringTable.GetString(9340));
            if (name.StartsWith(StringTable.GetString(9648)) || name.StartsWith(StringTable.GetString(10997)))
            {
                StructBaseProperties sn = StructBaseProperties.Parse(name);
                if (sn != null)
                    name = sn.Title;
            }
            // A profile string that could not be parsed returns null without adding a section.
            if (temp == null)
                return null;
            SGSect ret = new SGSect(sect, name, material, prms);
            ret.Name = name;
            ret.Properties = temp;
            // The section is marked non-parametric, and its profile name is set equal to its final
            // name.
            ret.mParametric = false;
            ret.mProfileName = name;
            ActiveModel.Collections.Sections.Add(ret);
            return ret;
        }
        public static SGSect allocateSection(GeometryBase profile, string name, StructMaterial material, StructPropSec.Parameters prms)
        {
            IfcMethodCheck();
            SGSect ret = new SGSect(ActiveModel.Collections.Sections.NextSectionId(prms.LowId), name, material, prms);
            // A duplicate of the geometry is handed over, so SetFromGeometry never changes the
            // caller's profile.
            GeometryBase dummyGB = profile.Duplicate();
            double tolThreshold = prms.Tolerance;
            // Tolerances below 1e-9 fall back to 0.0001. The angle tolerance comes from the active
            // document when one exists, and is one degree otherwise.
            if (tolThreshold < 1e-9)
                tolThreshold = 0.0001;
            double angleTol = 0.017453292519943295;
            RhinoDoc rdoc = RhinoDoc.ActiveDoc;
            if (rdoc != null)
                angleTol = rdoc.ModelAngleToleranceRadians;
            if (ret.SetFromGeometry(dummyGB, tolThreshold, angleTol))
            {
                ActiveModel.Collections.Sections.Add(ret);
                return ret;
            }
            return null;
        }
        public static void releaseSectionProperty(int id)
        {
            try
            {
                // Example: with 5 sections, releasing id 5 removes the last one, while releasing
                // id 3 adds a dummy section with id 3.
                int i = id;
                // Only the last section can be truly removed; any other id is overwritten by a
                // dummy placeholder so later ids stay fixed.
                if (i == ActiveModel.Collections.Sections.Count)
                    ActiveModel.Collections.Sections.RemoveAt(id - 1);
                else
                {
                    while (true)
                    {
                        SGSect delobj = new SGSect(id);
                        delobj.mDummy = true;
                        ActiveModel.Collections.Sections.Add(delobj);
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                ggBasic.printMessage(StringTable.GetString(15536) + id.ToString() + StringTable.GetString(14470) + ex.Message + StringTable.GetString(14470) + ex.StackTrace);
            }
        }
        public static void releaseSectionProperty(List<int> ids)
        {
            try
            {
                // Each id is compared with the count at that moment, so releasing 5 and then 4
                // from 5 sections removes both.
                for (int i = 0; i < ids.Count; i++)
                {
                    int id = ids[i];
                    if (id == ActiveModel.Collections.Sections.Count)
                        ActiveModel.Collections.Sections.RemoveAt(id - 1);
                    else
                    {
                        while (true)
                        {
                            SGSect delobj = new SGSect(id);
                            delobj.mDummy = true;
                            ActiveModel.Collections.Sections.Add(delobj);
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ggBasic.printMessage(StringTable.GetString(14468) + ex.Message + StringTable.GetString(14575) + ex.StackTrace);
            }
        }
        public static StructObj allocateSpringProp(int loid, string name, System.Drawing.Color col, int axis, StructSpringMatrix matrix, double damping)
        {
            PrimaryMethodCheck();
            // An empty name becomes a string-table prefix followed by the new id; each overload
            // below does the same with its own prefix.
            int newLoID = ActiveModel.Collections.Springs.NextId(loid);
            string nm = string.IsNullOrEmpty(name) ? StringTable.GetString(14582) + newLoID.ToString() : name;
            StructPropSpring ret = new StructPropSpring(newLoID, nm, col, axis, matrix, damping);
            ActiveModel.Collections.Springs.Add(ret);
            return ret;
        }
        public static StructObj allocateSpringProp(int loid, string name, System.Drawing.Color col, int axis, double posLockUP, double negLockUp, double stiffness, double damping)
        {
            PrimaryMethodCheck();
            int newLoID = ActiveModel.Collections.Springs.NextId(loid);
            string nm = string.IsNullOrEmpty(name) ? StringTable.GetString(14538) + newLoID.ToString() : name;
            StructPropSpring ret = new StructPropSpring(newLoID, nm, col, axis, StructPropSpring.TYPE.LOCKUP, posLockUP, negLockUp, stiffness, damping);
            ActiveModel.Collections.Springs.Add(ret);
            return ret;
        }
        public static StructObj allocateSpringProp(int loid, string name, System.Drawing.Color col, int axis, StructPropSpring.AXIALTYPE type, double stiffness, double damping)
        {
            PrimaryMethodCheck();
            int newLoID = ActiveModel.Collections.Springs.NextId(loid);
            // BOTH maps to AXIAL, COMPRESSION maps to AX_COMPRESSION, and any other value maps to
            // AX_TENSION.
            StructPropSpring.TYPE t = type == StructPropSpring.AXIALTYPE.BOTH ? StructPropSpring.TYPE.AXIAL : (type == StructPropSpring.AXIALTYPE.COMPRESSION ? StructPropSpring.TYPE.AX_COMPRESSION : StructPropSpring.TYPE.AX_TENSION);
            string nm = string.IsNullOrEmpty(name) ? StringTable.GetString(14763) + newLoID.ToString() : name;
            StructPropSpring ret = new StructPropSpring(newLoID, nm, col, axis, t, stiffness, damping);
            ActiveModel.Collections.Springs.Add(ret);
            return ret;
        }
        public static StructObj allocateSpringProp(int loid, string name, System.Drawing.Color col, int axis, bool translational, double x, double y, double z, double damping)
        {
            PrimaryMethodCheck();
            int newLoID = ActiveModel.Collections.Springs.NextId(loid);
            string nm = string.IsNullOrEmpty(name) ? StringTable.GetString(14835) + newLoID.ToString() : name;
            // The x, y and z values go into alternating constructor slots, with zeros between
            // them.
            StructPropSpring ret = new StructPropSpring(newLoID, nm, col, axis, translational, 0, x, 0, y, 0, z, damping);
            ActiveModel.Collections.Springs.Add(ret);
            return ret;
        }
        public static StructObj allocateSpringPropGeneral(int loid, string name, System.Drawing.Color col, int axis, double x, double y, double z, double xx, double yy, double zz, double damping)
        {
            PrimaryMethodCheck();
            int newLoID = ActiveModel.Collections.Springs.NextId(loid);
            string nm = string.IsNullOrEmpty(name) ? StringTable.GetString(14805) + newLoID.ToString() : name;
            StructPropSpring ret = new StructPropSpring(newLoID, nm, col, axis, StructPropSpring.TYPE.GENERAL, x, 0, y, 0, z, 0, xx, 0, yy, 0, zz, 0, damping);
            ActiveModel.Collections.Springs.Add(ret);
            return ret;
        }
        public static StructObj allocateSpringProp(StructPropSpring spring)
        {
            PrimaryMethodCheck();
            // The spring's own id is the starting point, raised to 1, and the final id is written
            // back into spring.
            var ID = ActiveModel.Collections.Springs.NextId(Math.Max(1, spring.mID));
            spring.mID = ID;
            ActiveModel.Collections.Springs.Add(spring);
            return spring;
        }
        public static void releaseSpringProperty(int id)
        {
            try
            {
                ActiveModel.Collections.Springs.Release(id, false);
            }
            catch (Exception e)
            {
                ggBasic.printMessage(StringTable.GetString(1208) + id.ToString() + StringTable.GetString(1121) + e.Message + StringTable.GetString(1121) + e.StackTrace);
            }
        }
        public static int allocateMaterial(StructMaterial sm, bool isReference = false)
        {
            PrimaryMethodCheck();

            int temp = sm.mID;
            // An id of 0 asks for the next free id; any other id is kept as given.
            if (temp == 0)
                sm.mID = ActiveModel.Collections.Materials.NextId(1);
            ActiveModel.Collections.Materials.Add(sm);
            // The reference flag is applied after Add and marks the material as external.
            if (isReference)
                sm.Status = StructObj.STATUS.EXTERNAL;
            return sm.mID;
        }
        public static void releaseMaterial(int id)
        {
            try
            {
                ActiveModel.Collections.Materials.Release(id, false);
            }
            catch (Exception e)
            {
                ggBasic.printMessage(StringTable.GetString(1127) + id.ToString() + StringTable.GetString(1090) + e.Message + StringTable.GetString(1090) + e.StackTrace);
            }
        }
        public static int allocate2dProp(Struct2DProp p, int loID)
        {
            PrimaryMethodCheck();

            // This overload always takes an id from NextId starting at loID. The overload below
            // keeps any non-zero id it is given.
            int id = ActiveModel.Collections.Props2D.NextId(loID);
            p.mID = id;
            ActiveModel.Collections.Props2D.Add(p);
            return id;
        }
        public static void allocate2dProp(Struct2DProp p)
        {
            PrimaryMethodCheck();

            if (p.mID == 0)
                p.mID = ActiveModel.Collections.Props2D.NextId(1);
            ActiveModel.Collections.Props2D.Add(p);
        }
        public static Struct2DProp allocate2dPropByRef(string name)
        {
            PrimaryMethodCheck();

            // Creates a property that holds only a name, marked external, with an id searched from
            // 1.
            Struct2DProp ret = new Struct2DProp(ActiveModel.Collections.Props2D.NextId(1), name);
            ret.Status = StructObj.STATUS.EXTERNAL;
            ActiveModel.Collections.Props2D.Add(ret);
            return ret;
        }

        public static void release2dProp(int id)
        {
            try
            {
                ActiveModel.Collections.Props2D.Release(id, false);
            }
            catch (Exception e)
            {
                ggBasic.printMessage(StringTable.GetString(1088) + id.ToString() + StringTable.GetString(1440) + e.Message + StringTable.GetString(1440) + e.StackTrace);
            }
        }

        public static SteelBeamDesign allocateSteelDesign(int loid, string name, string memsDef, string desc, SGSteelMemberGroup.SGSteelMemberDesignParams prms, SGSteelMemberGroup.SGSteelMemberDesignOptions atts)
        {
            PrimaryMethodCheck();
            SteelBeamDesign ret = new SGSteelMemberGroup(ActiveModel.Collections.SteelDesigns.NextId(loid), name, memsDef, desc, prms, atts);
            ActiveModel.Collections.SteelDesigns.Add(ret);
            return ret;
        }
        public static void releaseSteelDesign(int id)
        {
            ActiveModel.Collections.SteelDesigns.Release(id, false);
        }

        public static List<StructLoadNode> allocateLoadNode(IStructNode node, StructLoadCase lc, Vector3d dir, Vector3d moment, string name = "")
        {
            PrimaryMethodCheck();
            List<StructLoadNode> ret = new List<StructLoadNode>();
            int id = ActiveModel.Collections.Loads.NextId(1);
            // Returns a one-item list so that its shape matches the list overload below.
            StructLoadNode newLn = new StructLoadNode(node.ID, lc.mID, 0, dir, moment);
            newLn.mID = id;
            ret.Add(newLn);
            ActiveModel.Collections.Loads.Add(newLn);
            return ret;
        }
        public static List<StructLoadNode> allocateLoadNode(StructList nodes, StructLoadCase lc, Vector3d dir, Vector3d moment, string name = "")
        {
            PrimaryMethodCheck();
            List<StructLoadNode> ret = new List<StructLoadNode>();
            int id = ActiveModel.Collections.Loads.NextId(1);
            // The definition is parsed again as a node list, so the expanded ids are read as nodes
            // whatever the source list's type.
            StructList nList = new StructList(0, "", StructListType.NODE, nodes.Def, ActiveModel);
            foreach (int i in nList.ExpandIds(ActiveModel.Collections.Lists))
            {
                StructLoadNode newLn = new StructLoadNode(i, lc.mID, 0, dir, moment);
                newLn.mID = id;
                ret.Add(newLn);
                ActiveModel.Collections.Loads.Add(newLn);
                // Each following id search starts from the id just used.
                id = ActiveModel.Collections.Loads.NextId(id);
            }
            return ret;
        }
        public static StructLoad allocateLoad2dFace(IStructFiniteElement area, StructLoadCase lc, AxisReference axis, Vector3d pressure)
        {
            // These face-load methods run no licence check. The list overload starts each id
            // search from the previous id.
            int id = ActiveModel.Collections.Loads.NextId(1);
            PlanarFaceLoad ret = new PlanarFaceLoad(lc.mID, area.ID, axis, pressure);
            ret.mID = id;
            ActiveModel.Collections.Loads.Add(ret);
            return ret;
        }
        public static List<StructLoad> allocateLoad2dFace(StructList elems, StructLoadCase lc, AxisReference axis, Vector3d pressure)
        {
            List<StructLoad> ret = new List<StructLoad>();
            // Each id search starts from the previous one rather than from 1.
            int id = 1;
            StructList temp = new StructList(0, "", StructListType.ELEMENT, elems.Def, ActiveModel);
            foreach (int i in temp.ExpandIds(ActiveModel.Collections.Lists))
            {
                PlanarFaceLoad a = new PlanarFaceLoad(lc.mID, i, axis, pressure);
                a.mID = id = ActiveModel.Collections.Loads.NextId(id);
                ret.Add(a);
                ActiveModel.Collections.Loads.Add(a);
            }
            return ret;
        }
        public static List<StructLoad> allocateLoadNodeDisplacement(StructList nodes, StructLoadCase lc, Vector3d dir, Vector3d rot)
        {
            // Uses the standard licence check, which throws after the one-time dialog.
            if (Licensing.LicenseManager.VerifyStandardLicense() != Licensing.LicenseStatus.Valid)
            {
                if (LICENSED)
                    InvalidLicense();
                throw new Exception(StringTable.GetString(1453) + ProductInfo.ProductName);
            }
            List<StructLoad> ret = new List<StructLoad>();
            // This list is built without a model argument, and expansion is given the active
            // model's lists.
            StructList nList = new StructList(0, "", StructListType.NODE, nodes.Def);
            List<int> ids = nList.ExpandIds(ActiveModel.Collections.Lists);
            int id = ActiveModel.Collections.Loads.NextId(1);
            for (int i = 0; i < ids.Count; i++)
            {
                NodeDisplacementLoad newLn = new NodeDisplacementLoad(lc.mID, ids[i], dir, rot);
                newLn.mID = id;
                ActiveModel.Collections.Loads.Add(newLn);
                id = ActiveModel.Collections.Loads.NextId(id);
                ret.Add(newLn);
            }
            return ret;
        }
        public static List<StructLoad> allocateLoadNodeDisplacement(IStructNode node, StructLoadCase lc, Vector3d dir, Vector3d rot)
        {
            if (Licensing.LicenseManager.VerifyStandardLicense() != Licensing.LicenseStatus.Valid)
            {
                if (LICENSED)
                    InvalidLicense();
                throw new Exception(StringTable.GetString(1504) + ProductInfo.ProductName);
            }
            List<StructLoad> ret = new List<StructLoad>();
            NodeDisplacementLoad newLn = new NodeDisplacementLoad(lc.mID, node.ID, dir, rot);
            newLn.mID = ActiveModel.Collections.Loads.NextId(1);
            ActiveModel.Collections.Loads.Add(newLn);
            ret.Add(newLn);
            return ret;
        }
        public static string bakeViaScript(string savePath, StructureAnalysisModel.BakeOptions bakeOptions, bool closeAtEnd, ref string errorMessage)
        {
            string analysisPath = "";
            // Working files go in a fixed folder under the user's application data, created if it
            // does not exist yet.
            string tempDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), StringTable.GetString(1497));
            string temppath = tempDir;
            Directory.CreateDirectory(temppath);
            SGScriptBuilder sgsb = new SGScriptBuilder(bakeOptions.ApplicationPath);
            sgsb.setTempSolverPaths(temppath);
            // ApplyMovingLoads reads only the moving-load settings from bakeOptions, so running it
            // before DocumentPath is set is fine.
            ApplyMovingLoads(sgsb, bakeOptions);
            // The document path is set from the script builder so that the bake writes the file
            // the solver script imports.
            bakeOptions.DocumentPath = sgsb.mImportTxtFilePath;
            sgsb.mCloseAtEnd = closeAtEnd;
            sgsb.mTemplateFilePath = bakeOptions.TemplatePath;
            sgsb.mOpenTemplate = !string.IsNullOrEmpty(bakeOptions.TemplatePath);
            sgsb.mMergeModel = false;
            if (!string.IsNullOrEmpty(savePath))
            {
                sgsb.mSaveFilePath = savePath;
                sgsb.HasSave = true;
            }
            // No results file is requested. The string returned is the path reported back by
            // ExecuteSpaceGass.
            sgsb.WriteResultsFile = false;
            ActiveModel.BakeToFile(bakeOptions, ref errorMessage);
            ActiveModel.ExecuteSpaceGass(sgsb, 2, ref analysisPath);
            return analysisPath;
        }

        public static string design(string exePath, string savePath, SGSolveExportOptions exportOptions, List<SGAnalysisTask> analysisTasks, List<SGSteelDesignTask> designTasks, List<ResultsExtract> queriesAnal, List<List<object>> resultsAnal, List<ResultsExtract> queriesDesign, List<List<object>> resultsDesign, ref string errorMessage)
        {
            string analysisPath = "";
            string tempDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), StringTable.GetString(1323));
            string temppath = tempDir;
            Directory.CreateDirectory(temppath);
            SGScriptBuilder sgsb = new SGScriptBuilder(exePath);
            sgsb.setTempSolverPaths(temppath);
            // Here the model is baked before ApplyMovingLoads runs, the reverse of the order in
            // bakeViaScript.
            StructureAnalysisModel.BakeOptions bo = new StructureAnalysisModel.BakeOptions();
            bo.DocumentPath = sgsb.mImportTxtFilePath;
            ActiveModel.BakeToFile(bo, ref errorMessage);
            ApplyMovingLoads(sgsb, bo);
            sgsb.mCloseAtEnd = true;
            sgsb.mSaveFilePath = savePath;
            sgsb.setExportOptions(exportOptions);

            List<SGSteelMemberGroup> asteelDesignTask = new List<SGSteelMemberGroup>();
            // Only utilisation summary queries contribute steel designs: each of their ids is
            // looked up, and kept when it is a member group.
            foreach (ResultsExtract re in queriesDesign)
            {
                if (re is SGResultsExtractUtilisationSummarySet)
                {
                    foreach (int designID in re.ElementIds)
                    {
                        SGSteelMemberGroup asdt = ActiveModel.Collections.SteelDesigns.getByID(designID) as SGSteelMemberGroup;
                        if (asdt != null)
                            asteelDesignTask.Add(asdt);
                    }
                }
            }
            // Analysis queries and design queries are registered separately, the design ones
            // together with the collected steel designs.
            sgsb.setAnalysisTypeReqs(queriesAnal);
            sgsb.setAnalysisTypeReqs(queriesDesign, asteelDesignTask);
            StructureAnalysisModel.SolveOptions solveOptions = new StructureAnalysisModel.SolveOptions(sgsb, analysisTasks, designTasks);
            // Results are read back only when at least one query list is non-empty. Both lists are
            // read from the same results file, and analysisPath collects the messages.
            bool hasQueries = queriesAnal.Count > 0 || queriesDesign.Count > 0;
            ActiveModel.RunSolve(solveOptions, hasQueries, ref analysisPath);
            if (hasQueries)
            {
                ActiveModel.queryResultFile(sgsb.ResultsFilePath, queriesAnal, resultsAnal, ref analysisPath);
                ActiveModel.queryResultFile(sgsb.ResultsFilePath, queriesDesign, resultsDesign, ref analysisPath);
            }
            return analysisPath;
        }
        public static void solve(string exePath, string savePath, string templatePath, StructureAnalysisModel.BakeOptions options, SGSolveExportOptions exportOptions, List<SGAnalysisTask> analysisTasks, List<ResultsExtract> extractResults, List<List<object>> results, ref string log, ref string errorMessage)
        {
            // log is cleared at the start and then collects the solve and query messages.
            log = "";
            string tempDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), StringTable.GetString(1289));
            string temppath = tempDir;
            Directory.CreateDirectory(temppath);
            SGScriptBuilder sgsb = new SGScriptBuilder(exePath);
            sgsb.setTempSolverPaths(temppath);
            StructureAnalysisModel.BakeOptions bo = new StructureAnalysisModel.BakeOptions(options) { DocumentPath = sgsb.mImportTxtFilePath };
            ActiveModel.BakeToFile(bo, ref errorMessage);
            ApplyMovingLoads(sgsb, bo);
            // The solver closes at the end, and results are read, only when results were
            // requested. RunSolve is still called, with false, when there are none.
            sgsb.mCloseAtEnd = extractResults.Count > 0;
            sgsb.mTemplateFilePath = templatePath;
            sgsb.mMergeModel = false;
            sgsb.mSaveFilePath = savePath;
            sgsb.setExportOptions(exportOptions);
            sgsb.setAnalysisTypeReqs(extractResults);
            StructureAnalysisModel.SolveOptions solveOptions = new StructureAnalysisModel.SolveOptions(sgsb, analysisTasks);
            bool solve = extractResults.Count > 0;
            ActiveModel.RunSolve(solveOptions, solve, ref log);
            if (solve)
                ActiveModel.queryResultFile(sgsb.ResultsFilePath, extractResults, results, ref log);
        }
        static internal void ApplyMovingLoads(SGScriptBuilder sgsb, StructureAnalysisModel.BakeOptions bo)
        {
            int num = ActiveModel.Collections.MovingLoadScenarios.NextId(1);
            // NextId(1) returning 1 means there are no scenarios, so no moving-load file is
            // written.
            if (num <= 1)
                return;
            sgsb.HasMovingLoadPath = true;
            sgsb.MovingLoadSettings = bo.mMovingLoadSettings;
            // A failed moving-load write prints a message, but the builder keeps its moving-load
            // flag and settings set.
            if (!ActiveModel.bakeMovingLoads(sgsb.MovingLoadFilePath))
                ggBasic.printMessage(StringTable.GetString(1382));
        }
        public static string query(string exepath, string templatePath, SGSolveExportOptions exportOptions, List<ResultsExtract> extractResults, List<List<object>> results)
        {
            string analysisPath = "";
            string tempDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), StringTable.GetString(1365));
            string temppath = tempDir;
            Directory.CreateDirectory(temppath);
            SGScriptBuilder sgsb = new SGScriptBuilder(exepath);
            sgsb.setTempSolverPaths(temppath);
            // Runs the solver against an existing model instead of baking the active one, and
            // reads results from the builder's results file.
            sgsb.mCloseAtEnd = true;
            sgsb.mQueryExisting = true;
            sgsb.mTemplateFilePath = templatePath;
            sgsb.setExportOptions(exportOptions);
            StructureAnalysisModel.SolveOptions solveOptions = new StructureAnalysisModel.SolveOptions(sgsb);
            bool solve = extractResults.Count > 0;
            ActiveModel.RunSolve(solveOptions, solve, ref analysisPath);
            if (solve)
                ActiveModel.queryResultFile(sgsb.ResultsFilePath, extractResults, results, ref analysisPath);
            return analysisPath;
        }
        public static bool queryResultFromStoreDB(SGResultsStore store, List<ResultsExtract> extractResults, List<List<object>> results, ref string log)
        {
            // Both wrappers always return true; any messages go into log.
            ActiveModel.queryResultStoreDB(store, extractResults, results, ref log);
            return true;
        }
        public static bool queryResultFile(String filePath, List<ResultsExtract> extractResults, List<List<object>> results, ref string log)
        {
            ActiveModel.queryResultFile(filePath, extractResults, results, ref log);
            return true;
        }
        public static SGResultsStore setResultDatabase(String filePath, SGResultsOptions options)
        {
                return ActiveModel.setResultStore(filePath, options);
        }
        public static string solve(string path, bool closeFile, bool bake, bool bakeAll, bool secProps, bool clipboard, List<ResultsExtract> extractResults, List<List<object>> results, bool nonLin, bool glog, ref string errorMessage)
        {
            string log = "";
            string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), StringTable.GetString(692));
            bool exists = Directory.Exists(dir);
            if (!exists)
                Directory.CreateDirectory(dir);
            // The analysis and result file names share the model's title suffix. Old copies are
            // deleted first, so a stale file cannot be read as new output.
            string analysisFile = Path.Combine(dir, StringTable.GetString(656) + StructureAnalysisModel.TitleSuffix);
            string resFile = Path.Combine(dir, StringTable.GetString(666) + StructureAnalysisModel.TitleSuffix);
            string logPath = Path.Combine(dir, StringTable.GetString(722));
            if (File.Exists(analysisFile))
                File.Delete(analysisFile);
            if (File.Exists(resFile))
                File.Delete(resFile);
            ActiveModel.BakeToFile(new StructureAnalysisModel.BakeOptions() { DocumentPath = analysisFile }, ref errorMessage);
            // If baking produced no analysis file, the method throws before the solver starts.
            if (!File.Exists(analysisFile))
                throw new Exception(StringTable.GetString(565));
            // The command text is built from string-table pieces: an optional log clause, the
            // analysis file, a linear or non-linear choice, and the results file.
            string command = StringTable.GetString(541) + (glog ? StringTable.GetString(196) + logPath : "") + StringTable.GetString(209) + analysisFile + StringTable.GetString(33) + (nonLin ? StringTable.GetString(408) : StringTable.GetString(54)) + StringTable.GetString(3795) + resFile + StringTable.GetString(4018);
            if (closeFile)
                command += StringTable.GetString(4079);
            string resultPath = Path.Combine(dir, StringTable.GetString(4034));
            if (File.Exists(resultPath))
                File.Delete(resultPath);
            if (File.Exists(logPath))
                File.Delete(logPath);
            // The command is written to a script file using a named encoding, and the solver is
            // then started with that script.
            System.IO.StreamWriter OutputFile = new System.IO.StreamWriter(resultPath, false, System.Text.Encoding.GetEncoding(StringTable.GetString(4060)));
            OutputFile.Write(command);
            OutputFile.Close();
            string arguments = StringTable.GetString(3866) + (closeFile ? StringTable.GetString(3966) : StringTable.GetString(3936)) + StringTable.GetString(3236) + resultPath;
            // The call blocks until the solver process exits.
            System.Diagnostics.Process.Start(path, arguments).WaitForExit();
            if (glog && File.Exists(logPath))
            {
                using (StreamReader sr = new StreamReader(logPath))
                {
                    log = sr.ReadToEnd();
                    sr.Close();
                }
            }

            if (File.Exists(resFile))
            {
                List<string> matches;
                using (StreamReader sr = new StreamReader(resFile))
                {
                    matches = TextFields.SplitLines(sr.ReadToEnd());

                    // Tables are sized by the highest case and node ids, and are indexed directly
                    // by id.
                    int iCaseCount = ActiveModel.Collections.LoadCases.Last + 1;
                    // Example: with LoadCases.Last at 3 and Nodes.Last at 10, TOuts holds 4 arrays
                    // of 11 vectors, and a row starting 2 7 lands in TOuts[2][7].
                    List<Vector3d[]> TOuts = new List<Vector3d[]>(iCaseCount);
                    int nodeCount = ActiveModel.Collections.Nodes.Last + 1;
                    for (int wi = 0; wi < iCaseCount; wi++)
                        TOuts.Add(new Vector3d[nodeCount]);
                    for (int i = 0; i < matches.Count; i++)
                    {
                        string str = matches[i];
                        // Rows after the header line are read until a blank line or the end marker
                        // appears. Each row is case, node, then x y z, and needs more than three
                        // words.
                        if (string.Compare(str, StringTable.GetString(3247), true) == 0)
                        {
                            i++;
                            for (; i < matches.Count; i++)
                            {
                                str = matches[i];
                                if (str == "" || str.StartsWith(StringTable.GetString(3257), true, System.Globalization.CultureInfo.CurrentCulture))
                                    break;
                                List<string> sub = TextFields.SplitWords(str);
                                if (sub.Count <= 3)
                                    break;
                                TOuts[int.Parse(sub[0])][int.Parse(sub[1])] = new Vector3d(double.Parse(sub[2], ggBasic.niDOT), double.Parse(sub[3], ggBasic.niDOT), double.Parse(sub[4], ggBasic.niDOT));
                            }

                        }
                    }
                    for (int index = 0; index < extractResults.Count; index++)
                    {
                        // Only node displacement queries are answered from this file; other
                        // extracts add nothing to results.
                        ResultsExtractNodeDisplacement red = extractResults[index] as ResultsExtractNodeDisplacement;
                        if (red != null)
                        {
                            ResultSetNode result = new ResultSetNode();
                            // The first id seeds both min and max; min and max are compared by
                            // vector length.
                            Vector3d T = TOuts[red.ResultCase][red.ElementIds[0]];
                            result.mMax = T;
                            result.mMin = T;
                            result.mIDs = new List<int>(red.ElementIds.Count);
                            result.mResults = new List<Vector3d>(red.ElementIds.Count);
                            result.mIDs.Add(red.ElementIds[0]);
                            result.mResults.Add(T);
                            result.mUnit = StringTable.GetString(3202);
                            result.mResult = StringTable.GetString(3206);
                            // The case name is read from LoadCases using the query's ResultCase.
                            result.mCase = ActiveModel.Collections.LoadCases[red.ResultCase].mName;
                            for (int j = 1; j < red.ElementIds.Count; j++)
                            {

                                // Example: vector lengths 3, 1 and 5 give a minimum of 1 and a
                                // maximum of 5. Strict comparisons mean ties keep the earlier
                                // vector.
                                T = TOuts[red.ResultCase][red.ElementIds[j]];
                                if (T.Length < result.mMin.Length)
                                    result.mMin = T;
                                if (T.Length > result.mMax.Length)
                                    result.mMax = T;
                                result.mIDs.Add(red.ElementIds[j]);
                                result.mResults.Add(T);
                            }
                            // Each answered query adds one entry to results: a list that holds its
                            // single result set.
                            results.Add(new List<object> { result });
                        }
                    }
                    sr.Close();
                }
            }
            // Geometric results are converted back to CAD units in place.
            for (int n = 0; n < results.Count; n++)
            {
                foreach (object o in results[n])
                {
                    // Only GeometryBase objects are transformed; every other object is left as it
                    // is.
                    GeometryBase gb = o as GeometryBase;
                    if (gb != null)
                        gb.Transform(GGRhino.GGRhino.mXformToCAD);
                }
            }
            return log;
        }
        public static ResultsExtractBaseReaction createResultGlobalReaction(int resultcase)
        {
            // These factories take a case, a case list or an id list directly and bind ActiveModel
            // in the same way as the other create methods.
            return new ResultsExtractBaseReaction(resultcase, ActiveModel);
        }
        public static ResultsExtractBucklingFactor createResultBucklingFactor(List<int> resultcases)
        {
            return new ResultsExtractBucklingFactor(resultcases, ActiveModel);
        }
        public static ResultsExtractModalFreq createResultModalFreq(int resultcase)
        {
            return new ResultsExtractModalFreq(resultcase, ActiveModel);
        }
        public static SGResultsExtractUtilisationSummarySet createResultUtilisationSummary(List<int> ids)
        {
            return new SGResultsExtractUtilisationSummarySet(ids, ActiveModel);
        }
        public static List<IStructBeam> genMember(StructElem.StructCurveElemAtts atts, int propID, Curve cl, int nodeIDOrient, Point3d ptOrient, double angle, List<Curve> splitters, double tol)
        {
            List<Curve> segments2;
            // The curve is split at the splitter curves, with tol used for both tolerances.
            if (splitters != null && splitters.Count != 0)
                segments2 = CurveTools.SplitAtCurves(cl, splitters, tol, tol, false);
            else
                segments2 = new List<Curve>();
            // With fewer than two pieces, the whole curve becomes one member.
            if (segments2.Count < 2)
                return new List<IStructBeam>() { CreateBeamMember(atts, propID, 0, 0, Point3d.Unset, Point3d.Unset, cl, nodeIDOrient, ptOrient, angle) };

            List<IStructBeam> ret = new List<IStructBeam>();
            for (int wi = 0; wi < segments2.Count; wi++)
            {
                // Each piece goes through CreateBeamMember with its own curve, which allocates
                // both of its end nodes.
                Structure.SpaceGass.Member m = CreateBeamMember(atts, propID, 0, 0, Point3d.Unset, Point3d.Unset, segments2[wi], nodeIDOrient, ptOrient, angle);
                // Interior ends of split pieces get fully fixed releases so the pieces act as one
                // continuous member; only the outer ends keep the given releases.
                if (wi != 0 && m.mReleases != null)
                    m.mReleases[0] = new StructElementRelease(false, false, false, false, false, false);
                if (wi != segments2.Count - 1 && m.mReleases != null)
                    m.mReleases[1] = new StructElementRelease(false, false, false, false, false, false);
                ret.Add(m);
            }
            return ret;
        }
        public static StructObj allocateConstraint(IStructNode master, IStructNode slave, StructNodeRestraint r)
        {
            if (Licensing.LicenseManager.VerifyStandardLicense() != Licensing.LicenseStatus.Valid)
            {
                if (LICENSED)
                    InvalidLicense();
                // Here a licence failure returns null instead of throwing.
                return null;
            }
            try
            {
                StructConstraint sn = new StructConstraint(master.ID, slave.ID, r);
                // Constraint ids always start their search from 1, and any exception returns null.
                sn.mID = ActiveModel.Collections.Constraints.NextId(1);
                ActiveModel.Collections.Constraints.Add(sn);
                return sn;
            }
            catch (Exception) { }
            return null;
        }
        public static PathVehicle allocatePath(string name, Alignment alignment, double offset)
        {
            PrimaryMethodCheck();
            // As in the other allocators with a try block, any exception while building or adding
            // returns null.
            try
            {
                PathVehicle ret = new PathVehicle(ActiveModel.Collections.Paths.NextId(1), name, alignment, offset);
                ActiveModel.Collections.Paths.Add(ret);
                return ret;
            }
            catch (Exception) { }
            return null;
        }
        public static SGUserVehiclePressureLoad allocateVehiclePressureLoad(string name, double width, double length, double loadSpacing, Vector3d load)
        {
            PrimaryMethodCheck();
            try
            {
                SGUserVehiclePressureLoad ret = new SGUserVehiclePressureLoad(ActiveModel.Collections.VehiclePressureLoads.NextId(1), name, width, length, loadSpacing, load);
                ActiveModel.Collections.VehiclePressureLoads.Add(ret);
                return ret;
            }
            catch (Exception) { }
            return null;
        }
        public static void releaseVehiclePressureLoad(List<int> ids)
        {
            foreach (int i in ids)
                ActiveModel.Collections.VehiclePressureLoads.Release(i, false);
        }
        public static UserVehicle allocateCatalogueVehicle(UserVehicle.SGVehicleRegionLibrary regionLibrary, SGVehicleLibraryVehicle libraryVehicle)
        {
            PrimaryMethodCheck();
            try
            {
                UserVehicle ret = new UserVehicle(ActiveModel.Collections.Vehicles.NextId(1), regionLibrary, libraryVehicle);
                ActiveModel.Collections.Vehicles.Add(ret);
                return ret;
            }
            catch (Exception) { }
            return null;
        }
        public static SGMovingLoadScenario allocateMovingBridgeLoad(string name, int startCase, double timeInterval, List<SGMovingLoadScenarioCombine> scenarioCombines)
        {
            PrimaryMethodCheck();
            try
            {
                // The index is taken before the scenario is built, so the combines and the
                // scenario agree on it.
                int index = ActiveModel.Collections.MovingLoadScenarios.NextId(1);
                // Every combine is stamped with the index of the scenario being created.
                foreach (SGMovingLoadScenarioCombine combine in scenarioCombines)
                {
                    combine.ScenarioIndex = index;
                }
                SGMovingLoadScenario ret = new SGMovingLoadScenario(index, name, startCase, timeInterval, scenarioCombines);
                ActiveModel.Collections.MovingLoadScenarios.Add(ret);
                return ret;
            }
            catch (Exception) { }
            return null;
        }
        public static PathLoad allocatePathLoad(int scenarioIndex, PathVehicle path, SGPathLoadType pathLoadType, int loadTypeIndex, double startPosition, double speedMeterSecond, double delaySecond, double loadFactor, double laneFactor, double dynamicFactor)
        {
            PrimaryMethodCheck();
            try
            {
                // The generic load fields carry the path settings: LoadValue holds start position,
                // ScaleX speed, Eccentricity delay, ScaleY load factor, ScaleZ lane factor and
                // Exponent dynamic factor.
                PathLoad ret = new PathLoad(ActiveModel.Collections.PathLoads.NextId(1), path.ID, scenarioIndex, pathLoadType, loadTypeIndex);
                ret.LoadValue = startPosition;
                ret.ScaleX = speedMeterSecond;
                ret.Eccentricity = delaySecond;
                ret.ScaleY = loadFactor;
                ret.ScaleZ = laneFactor;
                ret.Exponent = dynamicFactor;
                ActiveModel.Collections.PathLoads.Add(ret);
                return ret;
            }
            catch (Exception) { }
            return null;
        }
        public static Alignment allocateAlignment(string name, List<AlignmentPoint> points)
        {
            PrimaryMethodCheck();
            try
            {
                int i = ActiveModel.Collections.Alignments.NextId(1);
                // The alignment's name is a string-table prefix followed by its new id.
                Alignment a = new Alignment(i, StringTable.GetString(3160) + i.ToString(), points);
                ActiveModel.Collections.Alignments.Add(a);
                return a;
            }
            catch (Exception) { }
            return null;
        }
        public static bool exportMovingLoadFile(string filePath)
        {
            PrimaryMethodCheck();
            return ActiveModel.bakeMovingLoads(filePath);
        }
        public static SGFilter allocateFilter(int loId, string name, string list, bool exclusion, SGSubFilter.FilterType filterType)
        {
            PrimaryMethodCheck();
            int id = ActiveModel.Collections.Filters.NextId(loId);
            // One enabled sub-filter is created with the filter's id, name and list text, then
            // wrapped in the filter.
            SGSubFilter sgsf = new SGSubFilter(id, name, true, list, 0, 0, filterType);
            sgsf.Exclusion = exclusion;
            SGFilter ret = new SGFilter(id, name, sgsf);
            ActiveModel.Collections.Filters.Add(ret);
            return ret;
        }
        public static void releaseFilter(int id)
        {
            ActiveModel.Collections.Filters.Release(id, false);
        }
        public static List<StructList> allocateLists(SGFilter sgfilter)
        {
            PrimaryMethodCheck();
            List<StructList> ret = sgfilter.ConvertToStructLists(ActiveModel);
            foreach (StructList l in ret)
            {
                // Each converted list gets an id from Lists.NextId starting at its own id (at
                // least 1), and its definition is rebuilt after the id is set.
                int lID = ActiveModel.Collections.Lists.NextId(Math.Max(1, l.ID));
                l.ID = lID;
                l.ListDefinition = l.BuildDefinition();
                ActiveModel.Collections.Lists.Add(l);
            }
            return ret;
        }

        public static StructLoad allocateLoadGravity(StructLoadCase lc, Vector3d gMultipliers)
        {
            PrimaryMethodCheck();
            StructLoad ret = new GravityLoad(lc.ID, gMultipliers);
            int id = ActiveModel.Collections.Loads.NextId(1);
            ret.mID = id;
            ActiveModel.Collections.Loads.Add(ret);
            return ret;
        }
        public static List<StructLoad> allocateLumpedMass(IStructNode node, StructLoadCase lc, Vector3d dir, Vector3d moment)
        {
            PrimaryMethodCheck();
            List<StructLoad> ret = new List<StructLoad>();
            int id = ActiveModel.Collections.Loads.NextId(1);
            LumpedMassLoad newLn = new LumpedMassLoad(node.ID, lc.mID, 0, dir, moment);
            newLn.mID = id;
            ret.Add(newLn);
            ActiveModel.Collections.Loads.Add(newLn);
            return ret;
        }
        public static List<StructLoad> allocateLumpedMass(StructList nodes, StructLoadCase lc, Vector3d dir, Vector3d moment)
        {
            PrimaryMethodCheck();
            List<StructLoad> ret = new List<StructLoad>();
            int id = ActiveModel.Collections.Loads.NextId(1);
            StructList nList = new StructList(0, "", StructListType.NODE, nodes.Def, ActiveModel);
            foreach (int i in nList.ExpandIds(ActiveModel.Collections.Lists))
            {
                LumpedMassLoad newLn = new LumpedMassLoad(i, lc.mID, 0, dir, moment);
                newLn.mID = id;
                ret.Add(newLn);
                ActiveModel.Collections.Loads.Add(newLn);
                id = ActiveModel.Collections.Loads.NextId(id);
            }
            return ret;
        }
        
        public static List<StructLoad> allocateLoadBeamUDL(StructList elems, StructLoadCase lc, AxisReference axis, int subload, bool isRatio, double start, double end, Vector3d v1, Vector3d v2)
        {
            PrimaryMethodCheck();
            StructList temp = new StructList(0, "", StructListType.ELEMENT, elems.Def);
            List<int> ids = temp.ExpandIds(ActiveModel.Collections.Lists);
            List<StructLoad> ret = new List<StructLoad>();
            for (int wi = 0; wi < ids.Count; wi++)
            {
                // Each load's id search starts again from 1, and each load is added before the
                // next search.
                int id = ActiveModel.Collections.Loads.NextId(1);
                BeamUdlLoad blue = new BeamUdlLoad(lc.mID, ids[wi], subload, axis, isRatio, start, end, v1, v2);
                blue.mID = id;
                ActiveModel.Collections.Loads.Add(blue);
                ret.Add(blue);
            }
            return ret;
        }
        public static StructLoad allocateLoadBeamUDL(IStructBeam elem, StructLoadCase lc, AxisReference axis, int subload, bool isRatio, double start, double end, Vector3d v1, Vector3d v2)
        {
            PrimaryMethodCheck();
            int id = ActiveModel.Collections.Loads.NextId(1);
            BeamUdlLoad blue = new BeamUdlLoad(lc.mID, elem.ID, subload, axis, isRatio, start, end, v1, v2);
            blue.mID = id;
            ActiveModel.Collections.Loads.Add(blue);
            return blue;
        }
        public static List<StructLoad> allocateLoadBeamTorsion(StructList elems, StructLoadCase lc, bool isRatio, double start, double end, double torsion1, double torsion2, SGLoadAttributes attributes)
        {
            PrimaryMethodCheck();
            StructList temp = new StructList(0, "", StructListType.ELEMENT, elems.Def);
            List<int> ids = temp.ExpandIds(ActiveModel.Collections.Lists);
            List<StructLoad> ret = new List<StructLoad>();
            for (int wi = 0; wi < ids.Count; wi++)
            {
                int id = ActiveModel.Collections.Loads.NextId(1);
                BeamUdlSubLoad blue = new BeamUdlSubLoad(lc.mID, ids[wi], isRatio, start, end, torsion1, torsion2, attributes);
                blue.mID = id;
                ActiveModel.Collections.Loads.Add(blue);
                ret.Add(blue);
            }
            return ret;
        }
        public static StructLoad allocateLoadBeamTorsion(IStructBeam elem, StructLoadCase lc, bool isRatio, double start, double end, double torsion1, double torsion2, SGLoadAttributes attributes)
        {
            PrimaryMethodCheck();
            int id = ActiveModel.Collections.Loads.NextId(1);
            BeamUdlSubLoad blue = new BeamUdlSubLoad(lc.mID, elem.ID, isRatio, start, end, torsion1, torsion2, attributes);
            blue.mID = id;
            ActiveModel.Collections.Loads.Add(blue);
            return blue;
        }
        public static List<StructLoad> allocateLoadBeamPoint(StructList elems, StructLoadCase lc, bool localAxis, double pos, bool ratio, Vector3d load, Vector3d moment, SGLoadBeamPointAttributes attributes)
        {
            PrimaryMethodCheck();
            // The first id is found before the loop. Each later id is searched from 1 after the
            // previous load has been added.
            int id = ActiveModel.Collections.Loads.NextId(1);
            List<StructLoad> ret = new List<StructLoad>();
            // The temporary list keeps the source's id, name and type, so its type decides how the
            // definition expands.
            StructList temp = new StructList(elems.ID, elems.Name, elems.Type, elems.Def);
            List<int> ids = temp.ExpandIds(ActiveModel.Collections.Lists);
            for (int wi = 0; wi < ids.Count; wi++)
            {
                BeamPointLoad lbp = new BeamPointLoad(lc.mID, ids[wi], localAxis, ratio, pos, load, moment, attributes);
                lbp.mID = id;
                ActiveModel.Collections.Loads.Add(lbp);
                ret.Add(lbp);
                id = ActiveModel.Collections.Loads.NextId(1);
            }
            return ret;
            
        }
        public static StructLoad allocateLoadBeamPoint(IStructBeam elem, StructLoadCase lc, bool localAxis, double pos, bool ratio, Vector3d load, Vector3d moment, SGLoadBeamPointAttributes attributes)
        {
            PrimaryMethodCheck();
            int id = ActiveModel.Collections.Loads.NextId(1);
            BeamPointLoad lbp = new BeamPointLoad(lc.mID, elem.ID, localAxis, ratio, pos, load, moment, attributes);
            lbp.mID = id;
            ActiveModel.Collections.Loads.Add(lbp);
            return lbp;
        }
        public static StructLoad allocateLoadSpectral(StructLoadCase lc, int massCase, string spectralCurve, string spectralLibrary, Vector3d directionVector)
        {
            PrimaryMethodCheck();
            int id = ActiveModel.Collections.Loads.NextId(1);
            SpectralLoad ls = new SpectralLoad(lc.mID, massCase, spectralCurve, spectralLibrary, directionVector);
            ls.mID = id;
            ActiveModel.Collections.Loads.Add(ls);
            return ls;
        }
        public static List<StructLoad> allocateLoadThermal(StructList elems, StructLoadCase lc, double tempChange, double plGradY, double plGradZ)
        {
            if (Licensing.LicenseManager.VerifyStandardLicense() != Licensing.LicenseStatus.Valid)
            {
                if (LICENSED)
                    InvalidLicense();
                throw new Exception(StringTable.GetString(3470) + ProductInfo.ProductName);
            }
            StructList temp = new StructList(0, elems.Name, elems.Type, elems.Def);
            // Expansion is given null instead of the model's lists, and isArea follows the source
            // list's type.
            List<int> ids = temp.ExpandIds(null);
            bool isArea = elems.Type == StructListType.AREA;
            List<StructLoad> ret = new List<StructLoad>(ids.Count);
            int loadID = ActiveModel.Collections.Loads.NextId(1);
            for (int i = 0; i < ids.Count; i++)
            {
                TemperatureLoad newLt = new TemperatureLoad(ids[i], isArea, lc.mID, tempChange, plGradY, plGradZ);
                newLt.mID = loadID;
                ActiveModel.Collections.Loads.Add(newLt);
                loadID = ActiveModel.Collections.Loads.NextId(loadID);
                ret.Add(newLt);
            }
            return ret;
        }
        public static StructLoad allocateLoadThermal(IStructBeam beam, StructLoadCase lc, double tempChange, double plGradY, double plGradZ)
        {
            if (Licensing.LicenseManager.VerifyStandardLicense() != Licensing.LicenseStatus.Valid)
            {
                if (LICENSED)
                    InvalidLicense();
                throw new Exception(StringTable.GetString(2661) + ProductInfo.ProductName);
            }
            TemperatureLoad newLt = new TemperatureLoad(beam.ID, false, lc.mID, tempChange, plGradY, plGradZ);
            newLt.mID = ActiveModel.Collections.Loads.NextId(1);
            ActiveModel.Collections.Loads.Add(newLt);
            return newLt;
        }
        public static StructLoad allocateLoadThermal(IStructFiniteElement fe, StructLoadCase lc, double tempChange, double plGradY, double plGradZ)
        {
            if (Licensing.LicenseManager.VerifyStandardLicense() != Licensing.LicenseStatus.Valid)
            {
                if (LICENSED)
                    InvalidLicense();
                throw new Exception(StringTable.GetString(3000) + ProductInfo.ProductName);
            }
            TemperatureLoad newLt = new TemperatureLoad(fe.ID, true, lc.mID, tempChange, plGradY, plGradZ);
            newLt.mID = ActiveModel.Collections.Loads.NextId(1);
            ActiveModel.Collections.Loads.Add(newLt);
            return newLt;
        }
        public static List<StructLoadBeamPrestress> allocateLoadBeamPrestress(StructList elems, StructLoadCase lc, double load)
        {
            if (Licensing.LicenseManager.VerifyStandardLicense() != Licensing.LicenseStatus.Valid)
            {
                if (LICENSED)
                    InvalidLicense();
                throw new Exception(StringTable.GetString(3062) + ProductInfo.ProductName);
            }
            // The temporary list is forced to ELEMENT type whatever the source list's type.
            StructList temp = new StructList(0, elems.Name, StructListType.ELEMENT, elems.Def);
            List<int> ids = temp.ExpandIds(null);
            List<StructLoadBeamPrestress> ret = new List<StructLoadBeamPrestress>(ids.Count);
            for (int i = 0; i < ids.Count; i++)
            {
                BeamPrestressLoad lbp = new BeamPrestressLoad(ids[i], lc.mID, load);
                lbp.mID = ActiveModel.Collections.Loads.NextId(1);
                ActiveModel.Collections.Loads.Add(lbp);
                ret.Add(lbp);
            }
            return ret;
        }
        public static StructLoad allocateLoadBeamPrestress(IStructBeam beam, StructLoadCase lc, double load)
        {
            if (Licensing.LicenseManager.VerifyStandardLicense() != Licensing.LicenseStatus.Valid)
            {
                if (LICENSED)
                    InvalidLicense();
                throw new Exception(StringTable.GetString(2879) + ProductInfo.ProductName);
            }
            BeamPrestressLoad lbp = new BeamPrestressLoad(beam.ID, lc.mID, load);
            lbp.mID = ActiveModel.Collections.Loads.NextId(1);
            ActiveModel.Collections.Loads.Add(lbp);
            return lbp;
        }
        public static SGSect findSectionByMark(string mark)
        {
            return ActiveModel.Collections.Sections.getByMark(mark);
        }
        public static SGSect allocateSection(Structure.SpaceGass.Library.Section section, StructMaterial material, StructPropSec.Parameters prms)
        {
            IfcMethodCheck();
            SGSect ret = new SGSect(ActiveModel.Collections.Sections.NextSectionId(prms.LowId), section, material, prms);
            double scalefactor = 1;
            // The loop body runs at most once. Library values in mm-based units are scaled to
            // metres: ×1e-6 for area and ×1e-12 for the second moments. The library y and z axes
            // are stored swapped.
            while (ret.SetProfile(ret.Properties, ret.mName, scalefactor) == true)
            {
                StructBaseProperties dummy = ret.Properties;
                // Example: an area of 2500 in mm² becomes 0.0025 in m² with scalefactor 1.
                dummy.A = section.SectionProperties.A * 0.000001 * scalefactor* scalefactor;
                ret.Properties.Iw = section.SectionProperties.Iw * 1e-12 * scalefactor* scalefactor* scalefactor;
                ret.Properties.Izz = section.SectionProperties.Iyp * 1e-12 * scalefactor* scalefactor* scalefactor;
                ret.Properties.Iyy = section.SectionProperties.Izp * 1e-12 * scalefactor* scalefactor* scalefactor;
                ret.Properties.iz = section.SectionProperties.Cy * 0.001 * scalefactor;
                ret.Properties.iy = section.SectionProperties.Cz * 0.001 * scalefactor;
                ActiveModel.Collections.Sections.Add(ret);
                return ret;
            }
            return null;
        }
        #endregion

        /// <summary>
        /// Groups the node indices of a polyline that lie on the curve within tolerance; a new
        /// group starts after each ResetGroup.
        /// </summary>
        internal class PolylineNodeMap
        {
            internal PolylineCurve Curve;
            private double tolerance;
            internal List<List<int>> NodeIndexGroups = new List<List<int>>();
            internal List<List<int>> SegmentIndexGroups = new List<List<int>>();
            /// <summary>
            /// -1 means no group is open; the next accepted point opens one.
            /// </summary>
            private int currentGroup = -1;

            internal PolylineNodeMap(PolylineCurve curve, double tol)
            {
                tolerance = tol;
                Curve = curve;
            }
            internal bool ResetGroup()
            {
                currentGroup = -1;
                return true;
            }
            internal bool AddPoint(int index, Point3d point)
            {
                double t;
                // Points farther than the tolerance from the curve are rejected and do not open a
                // group.
                if (!Curve.ClosestPoint(point, out t, tolerance))
                    return false;
                if (currentGroup == -1)
                {
                    SegmentIndexGroups.Add(new List<int>());
                    currentGroup = SegmentIndexGroups.Count - 1;
                    NodeIndexGroups.Add(new List<int>());
                }
                NodeIndexGroups[currentGroup].Add(index);
                return true;
            }
            internal bool AddToGroup(int index)
            {
                // Appends to the open group, so AddPoint must have opened one first, since -1 is
                // not a valid index.
                SegmentIndexGroups[currentGroup].Add(index);
                return true;
            }
            internal bool WriteGroups()
            {
                // Fewer than two groups print a single fixed message. Otherwise each group prints
                // its index, its node indices and its segment indices.
                if (SegmentIndexGroups.Count < 1)
                {
                    RhinoApp.Write(StringTable.GetString(26417));
                    return true;
                }
                if (SegmentIndexGroups.Count == 1)
                {
                    RhinoApp.Write(StringTable.GetString(26454));
                    return true;
                }
                RhinoApp.Write(StringTable.GetString(25778) + SegmentIndexGroups.Count.ToString() + StringTable.GetString(25759));
                for (int gi = 0; gi < SegmentIndexGroups.Count; gi++)
                {
                    string nodeText = "";
                    string segmentText = "";
                    List<int> group = SegmentIndexGroups[gi];
                    for (int si = 0; si < group.Count; si++)
                        segmentText = segmentText + group[si].ToString() + StringTable.GetString(25127);
                    group = NodeIndexGroups[gi];
                    for (int ni = 0; ni < group.Count; ni++)
                        nodeText = nodeText + group[ni].ToString() + StringTable.GetString(25127);
                    RhinoApp.Write(gi.ToString() + StringTable.GetString(25125) + nodeText + StringTable.GetString(25125) + segmentText + StringTable.GetString(25125));
                }
                return true;
            }
        }
    }
}
