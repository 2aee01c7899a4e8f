// Stand-in for the SPACE GASS program that ZenviNia starts with a script (StructureAnalysisModel.ExecuteSpaceGass).
// It runs no analysis: it takes the script path from its command line (the longest tail that names an
// existing file), appends the script to the log file the script names (#SAVE), creates each output file
// the script names (the rooted path of each line that is not an import or open command) that is not yet
// a file or a folder, so that the product's wait ends, and exits.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

static class Program
{
    static int Main(string[] args)
    {
        string line = string.Join(" ", args);
        string script = Enumerable.Range(0, line.Length).Select(i => line.Substring(i).Trim()).FirstOrDefault(File.Exists);
        if (script == null)
        {
            Console.Error.WriteLine("SpaceGass stand-in: no script file in the arguments: " + line);
            return 1;
        }
        string text = File.ReadAllText(script);
        foreach (string l in text.Split('\n').Select(x => x.Trim()))
        {
            if (l.StartsWith("#SAVE "))
                File.AppendAllText(FilePath(l.Substring(6)), text);
            else if (!l.StartsWith("ST_IMPORT") && !l.StartsWith("ST_OPEN") && !l.Contains("$$INPUT_PRE"))
            {
                int f = l.IndexOf("FILE = ");
                string path = FilePath(f < 0 ? l : l.Substring(f + 7));
                if (Path.IsPathRooted(path) && Directory.Exists(Path.GetDirectoryName(path)) && !File.Exists(path) && !Directory.Exists(path))
                    File.WriteAllText(path, "");
            }
        }
        return 0;
    }

    // A path as the script writes it: from its root to the closing delimiter (a hidden string, {id} here, or a quote).
    static string FilePath(string s)
    {
        int root = s.IndexOf(Path.DirectorySeparatorChar);
        return root < 0 ? "" : Regex.Replace(s.Substring(root).Trim(), @"(\{\d+\}|"")$", "");
    }
}
