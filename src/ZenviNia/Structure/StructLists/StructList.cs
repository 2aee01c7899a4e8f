/*
 * Keeps a typed, named list of model numbers as free text and resolves it on demand. decodeList
 * blanks out point groups, splits the text on the separators and expands numeric ranges. expand
 * then replaces names of other lists in the model with their entries, and ExpandIds keeps only the
 * distinct numbers. Those numbers drive IndexGroup's membership flags, the compact text from
 * getListText and ToString, and the lookup of model objects by the list's type. Points written as
 * "(x,y,z)" are read separately by getPoints for geometric matching.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using Rhino.Geometry;
using ZenviNia.Ifc;
using ZenviNia.Structure.SpaceGass;

namespace ZenviNia.Structure.StructLists
{
    /// <summary>
    /// Named list of model object numbers of one kind. The definition is text such as "1-5,7,10-20";
    /// entries may also name other lists (plain or quoted) and give points as "(x,y,z)".
    /// </summary>
    public class StructList : StructObj, IStructList
    {
        public enum MatchResult { FALSE, TRUE }
        /// <summary> Numbers 0..last marked as belonging to a list; found also accepts names the list holds. </summary>
        public class IndexGroup
        {
            StructList mList;
            bool[] mFound;
            public IndexGroup(StructList l, int last)
            {
                mList = l;
                // One flag per number 0..last; a negative last still gives one slot, and addValue
                // ignores ids outside the range.
                mFound = new bool[Math.Max(0, last) + 1];
                if (l != null)
                    foreach (int i in l.ExpandIds(l.ModelContext?.Collections.Lists))
                        addValue(i);
            }
            public void addValue(int i) { if (i >= 0 && i < mFound.Length) mFound[i] = true; }
            public MatchResult found(int i, string[] names)
            {
                // The number flag is checked first; only after that are the list's name entries
                // compared with names.
                if (i >= 0 && i < mFound.Length && mFound[i])
                    return MatchResult.TRUE;
                return mList != null && names != null ? mList.matchesNames(names) : MatchResult.FALSE;
            }
        }
        /// <summary> The model's list array as list methods take it. </summary>
        public class ListCollection
        {
            internal StructureArray<StructList> mLists;
            /// <summary>
            /// Wraps the array by reference; a null array converts to null, which expand treats as
            /// having no lists to resolve.
            /// </summary>
            public static implicit operator ListCollection(StructureArray<StructList> lists) { return lists == null ? null : new ListCollection { mLists = lists }; }
        }
        public StructListType Type { get; set; }
        public string ListDefinition = "";
        public string Def { get { return ListDefinition; } }
        public Color mColour { get { return mObjectColour; } set { mObjectColour = value; } }
        public StructList(int id, string name, StructListType type, string def) : base(id, name)
        {
            Type = type;
            // A null definition is stored as empty, so decodeList returns no entries for it.
            ListDefinition = def ?? "";
        }
        public StructList(int id, string name, StructListType type, string def, StructureAnalysisModel model) : this(id, name, type, def)
        {
            ModelContext = model;
        }
        /// <summary>
        /// Ids are joined with commas; a null list gives an empty definition.
        /// </summary>
        public StructList(int id, string name, StructListType type, List<int> ids) : this(id, name, type, string.Join(",", ids ?? new List<int>())) { }

        static string[] separators = { ",", " ", "\t", ";", StringTable.GetString(23685) };
        /// <summary>
        /// Matches one parenthesised group with no nested parentheses; group 1 is the text inside
        /// the group.
        /// </summary>
        static Regex pointRx = new Regex(@"\(([^()]*)\)");
        /// <summary> Splits a list text into entries; number ranges "a-b" become their single numbers. </summary>
        public static string[] decodeList(string s)
        {
            List<string> ret = new List<string>();
            if (string.IsNullOrEmpty(s))
                return ret.ToArray();
            // Point groups are replaced by a space first, so their commas never become entries.
            foreach (string e in pointRx.Replace(s, " ").Split(separators, StringSplitOptions.RemoveEmptyEntries))
            {
                // The search starts at index 1, so a leading minus sign belongs to the first
                // number: "-2-4" gives -2 to 4, and "3-5" gives 3, 4 and 5.
                int dash = e.IndexOf('-', 1);
                int a, b;
                if (dash > 0 && int.TryParse(e.Substring(0, dash), out a) && int.TryParse(e.Substring(dash + 1), out b))
                {
                    // When a exceeds b, as in "5-3", the loop adds nothing and the entry vanishes.
                    for (int i = a; i <= b; i++)
                        ret.Add(i.ToString());
                }
                else
                    ret.Add(e);
            }
            return ret.ToArray();
        }
        /// <summary> Entries with ranges expanded and references to other lists replaced by their entries. </summary>
        List<string> expand(ListCollection lists, HashSet<StructList> seen)
        {
            List<string> ret = new List<string>();
            // seen is never cleared, so a list reached twice, or through a cycle, is expanded only
            // once, and later references to it are dropped.
            seen.Add(this);
            string quote = StringTable.GetString(21606);
            foreach (string e in decodeList(ListDefinition))
            {
                int i;
                if (int.TryParse(e, out i))
                {
                    ret.Add(e);
                    continue;
                }
                // The quote text and double quotes are stripped before the lookup; with no lists
                // the lookup yields null and the entry stays as text.
                StructList l = lists?.mLists.getByName(e.Replace(quote, "").Trim('"'));
                if (l != null && !seen.Contains(l))
                    ret.AddRange(l.expand(lists, seen));
                else if (l == null)
                    ret.Add(e);
            }
            return ret;
        }
        public List<int> ExpandIds(ListCollection lists)
        {
            List<int> ret = new List<int>();
            // Non-numeric leftovers are dropped, and a repeated number is kept only in its first
            // place: "3,1-3,X" gives 3, 1, 2.
            HashSet<int> done = new HashSet<int>();
            int v;
            foreach (string e in expand(lists, new HashSet<StructList>()))
                if (int.TryParse(e, out v) && done.Add(v))
                    ret.Add(v);
            return ret;
        }
        /// <summary>
        /// Unlike ExpandIds, this keeps unresolved names and repeated numbers.
        /// </summary>
        public string getExpandedList(ListCollection lists) { return string.Join(",", expand(lists, new HashSet<StructList>())); }
        public string getListString(ListCollection lists) { return getExpandedList(lists); }
        /// <summary> Compact SPACE GASS list text of the numbers, e.g. "1-3,5". </summary>
        public string getListText()
        {
            List<int> ids = ExpandIds(ModelContext?.Collections.Lists);
            // retractList turns the numbers back into compact text; an empty result gives an empty
            // string without calling it.
            return ids.Count == 0 ? "" : SGSubFilter.retractList(ids);
        }
        internal string getInts() { return string.Join(",", ExpandIds(ModelContext?.Collections.Lists)); }
        public string BuildDefinition() { return getListText(); }
        /// <summary>
        /// Replaces the text with its numbers only, so list names and point groups are lost.
        /// </summary>
        public void Initialize() { ListDefinition = BuildDefinition(); }
        /// <summary> Rewrites the definition with its ranges expanded into single entries. </summary>
        public void translate()
        {
            // Point groups are collected first because decodeList removes them, then appended
            // unchanged: "1-3(0,0,0)" becomes "1,2,3(0,0,0)".
            string pts = string.Concat(pointRx.Matches(ListDefinition).Cast<Match>().Select(m => m.Value));
            ListDefinition = string.Join(",", decodeList(ListDefinition)) + pts;
        }
        public string getLayerName() { return mName; }
        /// <summary>
        /// True only when the array holds this very object under its id.
        /// </summary>
        public bool inModel(ListCollection lists) { return lists != null && lists.mLists[mID] == this; }
        /// <summary>
        /// lists is not used; only points in the definition count.
        /// </summary>
        public bool hasGeometry(ListCollection lists) { return getPoints().Count > 0; }
        List<Point3d> getPoints()
        {
            List<Point3d> ret = new List<Point3d>();
            foreach (Match m in pointRx.Matches(ListDefinition))
            {
                // Coordinates parse with the invariant culture. An unreadable value becomes NaN
                // and its point is skipped, as is any group without exactly three values.
                double[] c = m.Groups[1].Value.Split(separators, StringSplitOptions.RemoveEmptyEntries).Select(x => { double d; return double.TryParse(x, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out d) ? d : double.NaN; }).ToArray();
                if (c.Length == 3 && !c.Any(double.IsNaN))
                    ret.Add(new Point3d(c[0], c[1], c[2]));
            }
            return ret;
        }
        public MatchResult matchesNames(string[] names)
        {
            if (names == null)
                return MatchResult.FALSE;
            string quote = StringTable.GetString(21606);
            string[] entries = decodeList(ListDefinition);
            foreach (string n in names)
                if (entries.Any(e => string.Compare(e, n, true) == 0 || string.Compare(e, n.Replace(quote, ""), true) == 0))
                    return MatchResult.TRUE;
            return MatchResult.FALSE;
        }
        /// <summary> TRUE when a listed point lies within tol of one of the points, or a name matches. </summary>
        public MatchResult matchesGeometry(string[] names, List<Point3d> points, double tol)
        {
            // Points are tried before names; with a null points list only the names are compared.
            foreach (Point3d p in getPoints())
                if (points != null && points.Any(x => x.DistanceTo(p) <= tol))
                    return MatchResult.TRUE;
            return matchesNames(names);
        }
        /// <summary> The model objects the list holds, by its type. </summary>
        public List<StructObj> GetElementObjects()
        {
            List<StructObj> ret = new List<StructObj>();
            // Falls back to the active model; with neither, the result is empty.
            StructureAnalysisModel m = ModelContext ?? valroLixUtil.ActiveModel;
            if (m == null)
                return ret;
            foreach (int i in ExpandIds(m.Collections.Lists))
            {
                StructObj o = null;
                // ELEMENT and MEMBER both read members; any other list type adds nothing.
                switch (Type)
                {
                    case StructListType.NODE: o = m.Collections.Nodes[i]; break;
                    case StructListType.ELEMENT: case StructListType.MEMBER: o = m.Collections.Members[i] as StructObj; break;
                    case StructListType.AREA: o = m.Collections.AreaElements[i] as StructObj; break;
                    case StructListType.CASE: o = m.Collections.LoadCases[i]; break;
                    case StructListType.SECTION: o = m.Collections.Sections[i]; break;
                    case StructListType.MATERIAL: o = m.Collections.Materials[i]; break;
                }
                if (o != null)
                    ret.Add(o);
            }
            return ret;
        }
        public void convertToIfc(IfcStructuralAnalysisModel model) { }
        /// <summary>
        /// Writes only the numbers, so names and points in the definition are left out.
        /// </summary>
        public override string ToString() { return mID.ToString() + ";" + mName + ";" + Type.ToString() + ";" + getListText(); }
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("ID", mID);
            info.AddValue("Name", mName);
            info.AddValue("Type", (int)Type);
            // Stores the raw definition, keeping the names and points that ToString drops.
            info.AddValue("Def", ListDefinition);
        }
        public void Dispose() { }
    }
}
