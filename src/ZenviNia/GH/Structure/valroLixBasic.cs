/*
 * Static helpers that fill integer inputs with named values, build the text for descriptions, and
 * resolve a file path against the open Grasshopper file.
 */
using System;
using System.IO;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Helpers the components share for enum inputs, messages and file paths.
    /// </summary>
    public static class valroLixBasic
    {
        /// <summary>
        /// Each name gets its position as its value: {"kN","N"} adds kN=0 and N=1.
        /// </summary>
        public static void setIntParameterWithEnum(Param_Integer p, string[] names)
        {
            for (int i = 0; i < names.Length; i++)
                p.AddNamedValue(names[i], i);
        }
        /// <summary>An enum input sends each name's enum value, so names spelled two ways send the same value.</summary>
        public static void setIntParameterWithEnum<T>(ggEnumParam<T> p, string[] names) where T : struct
        {
            // Enum.Parse throws when a name is not a member of T; Convert.ToInt32 turns the boxed
            // enum into its number.
            for (int i = 0; i < names.Length; i++)
                p.AddNamedValue(names[i], Convert.ToInt32(Enum.Parse(typeof(T), names[i])));
        }
        public static string summarizeEnum(string[] names)
        {
            // {"kN","N"} gives "(0=kN, 1=N)"; an empty array gives only ")".
            string s = "";
            for (int i = 0; i < names.Length; i++)
                s += (i == 0 ? "(" : ", ") + i + "=" + names[i];
            return s + ")";
        }
        public static string NotImplementedMsg() { return " (not implemented yet)"; }
        public static string NewFeatureMsg() { return " (new feature)"; }
        public static string filePathInfo(string ext)
        {
            return "A name without folder is placed beside the Grasshopper file, with extension " + ext;
        }
        /// <summary>
        /// With an empty path, the file C:\a\m.gh, ext ".xml" and addExt true, the path becomes m,
        /// then m.xml, then C:\a\m.xml.
        /// </summary>
        public static string filePathWithGhDefault(string path, GH_Document doc, string ext, bool addExt)
        {
            // A null document or one never saved gives no gh path, so a relative path stays
            // relative.
            string gh = doc == null ? null : doc.FilePath;
            if (string.IsNullOrEmpty(path) && !string.IsNullOrEmpty(gh))
                path = Path.GetFileNameWithoutExtension(gh);
            // The extension test ignores case, so "name.XML" is not extended a second time.
            if (addExt && !path.EndsWith(ext, StringComparison.OrdinalIgnoreCase))
                path += ext;
            if (!Path.IsPathRooted(path) && !string.IsNullOrEmpty(gh))
                path = Path.Combine(Path.GetDirectoryName(gh), path);
            return path;
        }
    }
}
