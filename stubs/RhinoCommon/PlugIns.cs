// Stand-in for the Rhino 8 host SDK (RhinoCommon): plug-ins, commands and the 3dm archive reader/writer.
// Rhino itself loads plug-ins and runs commands; here the host calls the public methods marked "Host side".
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Rhino.FileIO;

namespace Rhino.PlugIns
{
    /// <summary>
    /// Imitates RhinoCommon's plug-ins, commands and 3dm archives. The host-side methods pass each
    /// call to the protected overrides. Load keeps the plug-in in RhinoApp's table by Id unless
    /// OnLoad fails or Shutdown runs.
    /// </summary>
    public enum LoadReturnCode { Success = 1, ErrorShowDialog = 0, ErrorNoDialog = -1 }
    public enum PlugInLoadTime { Disabled = 0, AtStartup = 1, WhenNeeded = 2, WhenNeededIgnoreDockingBars = 6, WhenNeededOrOptionsDialog = 10, WhenNeededOrTabbedDockBar = 18 }

    public abstract class PlugIn
    {
        protected PlugIn() { }
        public Guid Id
        {
            get
            {
                var g = GetType().Assembly.GetCustomAttribute<GuidAttribute>();
                return g != null ? new Guid(g.Value) : GetType().GUID;
            }
        }
        public string Name => GetType().Assembly.GetCustomAttribute<AssemblyTitleAttribute>()?.Title ?? GetType().Assembly.GetName().Name;
        /// <summary>
        /// These settings are lost when the process ends, whereas Rhino keeps plug-in settings
        /// between sessions.
        /// </summary>
        public PersistentSettings Settings => PersistentSettings.FromPlugInId(Id);
        public virtual PlugInLoadTime LoadTime => PlugInLoadTime.WhenNeeded;
        protected virtual LoadReturnCode OnLoad(ref string errorMessage) => LoadReturnCode.Success;
        protected virtual void OnShutdown() { }
        protected virtual bool ShouldCallWriteDocument(FileWriteOptions options) => false;
        protected virtual void WriteDocument(RhinoDoc doc, BinaryArchiveWriter archive, FileWriteOptions options) { }
        protected virtual void ReadDocument(RhinoDoc doc, BinaryArchiveReader archive, FileReadOptions options) { }
        public virtual object GetPlugInObject() => null;

        // Host side (what Rhino does internally): load, shut down, and the document chunk round trip.
        public LoadReturnCode Load(ref string errorMessage)
        {
            RhinoApp.mPlugIns[Id] = this;
            var r = OnLoad(ref errorMessage);
            if (r != LoadReturnCode.Success) RhinoApp.mPlugIns.Remove(Id);
            return r;
        }
        public void Shutdown() { OnShutdown(); RhinoApp.mPlugIns.Remove(Id); }
        public bool WriteDocumentChunk(RhinoDoc doc, BinaryArchiveWriter archive, FileWriteOptions options)
        {
            if (!ShouldCallWriteDocument(options)) return false;
            WriteDocument(doc, archive, options); return true;
        }
        public void ReadDocumentChunk(RhinoDoc doc, BinaryArchiveReader archive, FileReadOptions options) => ReadDocument(doc, archive, options);
    }

    public abstract class FileImportPlugIn : PlugIn
    {
        protected abstract FileTypeList AddFileTypes(FileReadOptions options);
        protected abstract bool ReadFile(string filename, int index, RhinoDoc doc, FileReadOptions options);
        // Host side: Rhino asks for the file types and calls ReadFile on import.
        public FileTypeList GetFileTypes(FileReadOptions options) => AddFileTypes(options);
        public bool Import(string filename, int index, RhinoDoc doc, FileReadOptions options) => ReadFile(filename, index, doc, options);
    }

    public class FileTypeList
    {
        readonly List<KeyValuePair<string, string>> mTypes = new List<KeyValuePair<string, string>>();
        public int AddFileType(string description, string extension) { mTypes.Add(new KeyValuePair<string, string>(description, extension)); return mTypes.Count - 1; }
    }
}

namespace Rhino.Commands
{
    public enum Result { Success = 0, Cancel = 1, Nothing = 2, Failure = 3, UnknownCommand = 4, CancelModelessDialog = 5, ExitRhino = 0x0fffffff }
    public enum RunMode { Interactive = 0, Scripted = 1 }
    [Flags]
    public enum Style { None = 0, Hidden = 1, ScriptRunner = 2, Transparent = 4, DoNotRepeat = 8, NotUndoable = 16 }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CommandStyleAttribute : Attribute
    {
        public CommandStyleAttribute(Style styles) { Styles = styles; }
        public Style Styles { get; }
    }

    public abstract class Command
    {
        protected Command() { }
        public virtual Guid Id => GetType().GUID;
        public abstract string EnglishName { get; }
        protected abstract Result RunCommand(RhinoDoc doc, RunMode mode);
        // Host side: Rhino runs the command when its name is typed.
        public Result Run(RhinoDoc doc) => Run(doc, RunMode.Interactive);
        public Result Run(RhinoDoc doc, RunMode mode) => RunCommand(doc, mode);
    }
}

namespace Rhino.FileIO
{
    /// <summary>
    /// Carries no properties in this stub, whereas RhinoCommon's FileReadOptions reports how a file
    /// is being read, such as import or open mode.
    /// </summary>
    public class FileReadOptions
    {
    }

    public class FileWriteOptions
    {
        public int FileVersion { get; set; } = 8;
        public bool WriteSelectedObjectsOnly { get; set; }
    }

    public class BinaryArchiveException : IOException { public BinaryArchiveException(string message) : base(message) { } }

    public class BinaryArchiveWriter
    {
        readonly BinaryWriter mW;
        public BinaryArchiveWriter(Stream stream) { mW = new BinaryWriter(stream, System.Text.Encoding.UTF8, true); }
        public void Write3dmChunkVersion(int major, int minor) { mW.Write(major); mW.Write(minor); }
        /// <summary>
        /// Each string goes out as a presence flag and then a .NET length-prefixed UTF-8 string, so
        /// this stub's bytes do not match a real 3dm archive.
        /// </summary>
        public void WriteString(string value) { mW.Write(value != null); if (value != null) mW.Write(value); }
    }

    public class BinaryArchiveReader
    {
        readonly BinaryReader mR;
        public BinaryArchiveReader(Stream stream) { mR = new BinaryReader(stream, System.Text.Encoding.UTF8, true); }
        T Read<T>(Func<T> f) { try { return f(); } catch (EndOfStreamException e) { throw new BinaryArchiveException(e.Message); } }
        public void Read3dmChunkVersion(out int major, out int minor) { major = Read(mR.ReadInt32); minor = Read(mR.ReadInt32); }
        public string ReadString() => Read(() => mR.ReadBoolean() ? mR.ReadString() : null);
    }
}
