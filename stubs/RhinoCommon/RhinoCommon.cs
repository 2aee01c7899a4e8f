// Stand-in for RhinoCommon, the Rhino 8 host SDK (assembly RhinoCommon). Rhino is a CAD program that
// can't be had here; this holds only the namespaces, types and members that ZenviNia calls, written
// from their callers. Geometry does real maths; the document keeps its objects in memory.
// This file: RhinoApp (writes to the console) and PersistentSettings (in memory, per plug-in id).
using System;
using System.Collections.Generic;
using Rhino.PlugIns;

namespace Rhino
{
    public static class RhinoApp
    {
        internal static readonly Dictionary<Guid, PlugIn> mPlugIns = new Dictionary<Guid, PlugIn>();
        public static Version Version => new Version(8, 0, 0, 0);
        public static void Write(string message) => Console.Write(message);
        public static void WriteLine(string message) => Console.WriteLine(message);
        public static object GetPlugInObject(Guid pluginId) => mPlugIns.TryGetValue(pluginId, out var p) ? p.GetPlugInObject() : null;
    }

    public class PersistentSettings
    {
        static readonly Dictionary<Guid, PersistentSettings> mByPlugIn = new Dictionary<Guid, PersistentSettings>();
        readonly Dictionary<string, object> mValues = new Dictionary<string, object>();
        public static PersistentSettings FromPlugInId(Guid pluginId)
        {
            lock (mByPlugIn)
            {
                if (!mByPlugIn.TryGetValue(pluginId, out var s)) mByPlugIn[pluginId] = s = new PersistentSettings();
                return s;
            }
        }
        T Get<T>(string key, T defaultValue) => key != null && mValues.TryGetValue(key, out var v) && v is T t ? t : defaultValue;
        public bool GetBool(string key, bool defaultValue) => Get(key, defaultValue);
        public void SetBool(string key, bool value) => mValues[key] = value;
    }
}
