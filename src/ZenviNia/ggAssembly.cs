/*
 * Holds shared static settings: a name defaulting to "Unknown", one options instance, and a
 * version string filled on first read.
 */
using System;

namespace ZenviNia
{
    class ggAssembly
    {
        internal static string mName = "Unknown";
        internal static MelmeBexOptions mOptions = new MelmeBexOptions();

        static string mVersion = ""; internal static string Version { get { try { if (string.IsNullOrEmpty(mVersion)) { mVersion = "0.0.0.0"; try { mVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString(); } catch (Exception) { } } } catch (Exception) {} return mVersion; }  }
    }
}
