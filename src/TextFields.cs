using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

/// <summary>
/// Line and field parsing helpers for the SPACE GASS text and results files.
/// </summary>
internal static class TextFields
{
    static readonly char[] Quotes = { '"', '\'' };

    /// <summary>True for a line holding only white space.</summary>
    internal static bool LineEmpty(string line) { return string.IsNullOrWhiteSpace(line); }
    /// <summary>True when the line starts (after white space) like a number, as data rows do; section headers start with a word.</summary>
    internal static bool LineIsData(string line)
    {
        string s = line.TrimStart();
        return s.Length > 0 && (char.IsDigit(s[0]) || s[0] == '-' || s[0] == '+' || s[0] == '.');
    }
    /// <summary>Splits at commas that are not inside a quoted field; fields are trimmed, quotes kept.</summary>
    internal static List<string> commaDelimitedSplit(string line) { return Split(line, ',', false); }
    internal static List<string> GetFields(string line) { return commaDelimitedSplit(line); }
    internal static List<string> SplitFields(string line) { return commaDelimitedSplit(line); }
    internal static List<string> splitIntoStrings(string line) { return commaDelimitedSplit(line); }
    /// <summary>Splits at commas that are not inside parentheses or quotes.</summary>
    internal static List<string> splitOutsideParentheses(string line) { return Split(line, ',', true); }
    static List<string> Split(string line, char sep, bool parentheses)
    {
        List<string> ret = new List<string>();
        if (line == null) return ret;
        int depth = 0, start = 0;
        char quote = '\0';
        for (int i = 0; i <= line.Length; i++)
        {
            char c = i < line.Length ? line[i] : sep;
            if (quote != '\0') { if (c == quote || i == line.Length) quote = '\0'; else continue; }
            else if (Quotes.Contains(c) && line.Substring(start, i - start).Trim().Length == 0) quote = c;
            else if (parentheses && c == '(') depth++;
            else if (parentheses && c == ')') depth--;
            if (i == line.Length || (c == sep && depth <= 0 && quote == '\0'))
            {
                ret.Add(line.Substring(start, i - start).Trim());
                start = i + 1;
            }
        }
        return ret;
    }
    /// <summary>Field text without white space and surrounding quotes.</summary>
    internal static string dequoted(string s)
    {
        s = (s ?? "").Trim();
        if (s.Length >= 2 && Quotes.Contains(s[0]) && s[s.Length - 1] == s[0])
            s = s.Substring(1, s.Length - 2);
        return s;
    }
    internal static string Clean(string s) { return dequoted(s).Trim(Quotes).Trim(); }
    /// <summary>Words separated by white space.</summary>
    internal static List<string> SplitWords(string s) { return s.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries).ToList(); }
    /// <summary>Lines of a text, whatever its line ends.</summary>
    internal static List<string> SplitLines(string text) { return text.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n').ToList(); }
    internal static List<string> ToStringList(string[] lines) { return new List<string>(lines); }
    internal static List<string> readLines(string path) { return File.ReadAllLines(path).ToList(); }
    /// <summary>Lines of a file picked in an open dialog; null (and an empty path) when cancelled.</summary>
    internal static List<string> readLinesFromDialog(string filter, out string path)
    {
        path = "";
        using (System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog() { Filter = filter })
        {
            if (dlg.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return null;
            path = dlg.FileName;
        }
        return readLines(path);
    }
    internal static List<string> readClipboardLines() { return SplitLines(System.Windows.Forms.Clipboard.GetText()); }
}
