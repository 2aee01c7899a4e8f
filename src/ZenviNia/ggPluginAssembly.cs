/*
 * File-import plug-in that Rhino loads at startup. OnLoad first requires licence acceptance, which
 * it stores in this plug-in's settings or in a loaded companion plug-in's settings. It then
 * requires Rhino 8 or later and builds and initialises GGRhinoUtil, which every later member
 * reaches through GGRhinoUtil.Instance. File import, saving and reading document data, the exposed
 * plug-in object and shutdown are all handed to that singleton. Document data is stored as one
 * string after a 1.0 chunk version.
 */
using System;
using System.Reflection;
using Eto.Forms;
using Rhino;
using Rhino.FileIO;
using Rhino.PlugIns;
using Rhino.Commands;
using Rhino.UI;
using ZenviNia.Forms;

namespace ZenviNia
{
    ///<summary>
    /// <para>Every RhinoCommon .rhp assembly must have one and only one PlugIn-derived
    /// class. DO NOT create instances of this class yourself. It is the
    /// responsibility of Rhino to create an instance of this class.</para>
    ///</summary>
    public class ggPluginAssembly : Rhino.PlugIns.FileImportPlugIn
    {
        /// <summary>
        /// Prefix for most command names, for example "drariVo" plus "Version" gives the command
        /// name drariVoVersion.
        /// </summary>
        internal static string strCmdPref = "drariVo" ;
        public static Guid mPlugInID = new Guid("009CC8F8-9BA1-480f-B9F6-11295E80BCDE");
        internal static string mName = "ggRhinoSpaceGass";
        internal static string fileDesc = "Space Gass Text (*.txt)";
        internal static string dlgFileDesc = "Space Gass Text (*.txt)|*.txt" ;
        internal static string abrev = "SG";
        internal static string mExt = ".txt";
        internal static string mStrModelTypeAbrev = "SpaceGass";
        internal static string mStrModelType = "SG";
        /// <summary>
        /// Gives "ggSG". Static initializers run in textual order, so abrev must stay declared
        /// above this line; otherwise it would still be null here and the result would be just
        /// "gg".
        /// </summary>
        internal static string mSSITAG = "gg" + abrev ;
        /// <summary>
        /// Gives "drariVoZZLicenseRequest", which SSIRequestLicense uses as its command name; this
        /// also depends on strCmdPref being declared earlier.
        /// </summary>
        internal static string mLicRequest = strCmdPref + "ZZLicenseRequest" ;
        internal static string mVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString() ;
        internal static bool mInit = true;
        public override PlugInLoadTime LoadTime
        {
            get{return PlugInLoadTime.AtStartup;}
        }

        protected override LoadReturnCode OnLoad(ref string errorMessage)
        {
            string acceptedEulaId = "AcceptedEULA";
            Rhino.PersistentSettings settings = this.Settings;
            if (!settings.GetBool(acceptedEulaId, false))
            {
                // A non-null object means the companion plug-in is loaded. In that case the check
                // below and the later SetBool both use the companion's settings store, not this
                // plug-in's.
                object x = RhinoApp.GetPlugInObject(BullAntPlugin.mPlgInGuid);
                if(x != null)
                    settings = Rhino.PersistentSettings.FromPlugInId(BullAntPlugin.mPlgInGuid);
                if (!settings.GetBool(acceptedEulaId, false))
                {
                    EulaForm form = new EulaForm();
                    form.Title = "End User License Agreement " + this.Name;
                    form.Topmost = true;
                    // Declining or closing the dialog stops the load here, before the version
                    // check and before GGRhinoUtil is created.
                    if (!form.ShowModal(RhinoEtoApp.MainWindow))
                    {
                        return LoadReturnCode.ErrorShowDialog;
                    }
                    settings.SetBool(acceptedEulaId, true);
                }
            }

            int minimumMajor = 8;
            // Rhino versions below 8 fail the load, but only after the licence prompt has already
            // run.
            if (RhinoApp.Version.Major < minimumMajor)
                return LoadReturnCode.ErrorShowDialog;
            try
            {
                // An exception here only fills errorMessage; the load still goes on to
                // base.OnLoad.
                GGRhinoUtil mgnc = new GGRhinoUtil(this);
                mgnc.init();
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
            }
            return base.OnLoad(ref errorMessage) ;
        }

        protected override void OnShutdown()
        {
            // Uses the instance that OnLoad created.
            GGRhinoUtil.Instance.unload();
        }

        protected override Rhino.PlugIns.FileTypeList AddFileTypes(FileReadOptions options)
        {
            Rhino.PlugIns.FileTypeList fileTypes = new Rhino.PlugIns.FileTypeList();
            string importIFC = "" ;
            string importIFCExt = "";
            // GGRhinoUtil returns the description and fills the extension through the ref
            // argument, so exactly one import file type is registered.
            importIFC = GGRhinoUtil.Instance.AddFileType(ref importIFCExt);
            fileTypes.AddFileType(importIFC, importIFCExt);

            return fileTypes;
        }

        protected override bool ReadFile(string filename, int index, RhinoDoc doc, FileReadOptions options)
        {
            // Opening from a file always passes the from-file flag as true and disables dialogs.
            return GGRhinoUtil.Instance.openModel(doc, filename, true, false);
        }

        protected override bool ShouldCallWriteDocument(FileWriteOptions options)
        {
            // Returning false here means WriteDocument is not called, both for saves with file
            // version 2 or 3 and for selected-only saves.
            if (options.FileVersion == 2 || options.FileVersion == 3)
                return false;
            if (options.WriteSelectedObjectsOnly)
                return false;

            return true;
        }

        protected override void WriteDocument(RhinoDoc doc, Rhino.FileIO.BinaryArchiveWriter archive, FileWriteOptions options)
        {
            // A null or empty string writes nothing at all, not even the chunk version.
            string t = GGRhinoUtil.Instance.writeDoc() ;
            if (!String.IsNullOrEmpty(t) )
            {
                // The version is written before the string, and ReadDocument reads them back in
                // the same order.
                archive.Write3dmChunkVersion(1, 0);
                archive.WriteString(t);
            }
        }

        protected override void ReadDocument(RhinoDoc doc, BinaryArchiveReader archive, FileReadOptions options)
        {
            int major = 0;
            int minor = 0;
            // Any read exception is swallowed, including when no data was written. The major and
            // minor version values are read but not checked.
            try
            {
                archive.Read3dmChunkVersion(out major, out minor);
                string t = archive.ReadString() ;
                if ( !String.IsNullOrEmpty(t) )
                    GGRhinoUtil.Instance.ReadDocument(t);
            }
            catch (System.Exception) { }
        }

        public override object GetPlugInObject()
        {
            // The returned object is what RhinoApp.GetPlugInObject gives other plug-ins that ask
            // for this plug-in.
            Guid guid = Guid.Empty;
            return GGRhinoUtil.GetPlugInObjectInterface(ref guid);
        }
    }
}
