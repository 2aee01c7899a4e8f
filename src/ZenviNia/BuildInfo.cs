/*
 * Reports the assembly's version from ggAssembly and its build date, taken from the assembly
 * file's last write time as yyyy-MM-dd, or empty when that lookup throws.
 */
using System;
using System.IO;

namespace ZenviNia
{
    /// <summary>
    /// Version and build date of the assembly.
    /// </summary>
    internal static class BuildInfo
    {
        internal static string Version { get { return ggAssembly.Version; } }
        internal static string Date
        {
            get
            {
                try { return File.GetLastWriteTime(typeof(BuildInfo).Assembly.Location).ToString("yyyy-MM-dd"); }
                catch (Exception) { return ""; }
            }
        }
    }
}
