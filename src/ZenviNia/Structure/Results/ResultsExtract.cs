/*
 * Collects analysis results per element and turns stored member forces into result sets. A
 * registry keeps named entries. Each entry holds elements kept in ascending id order, and each
 * element holds samples that pair a coordinate with values. Extract classes carry a list of
 * element ids, a result case number and the analysis model. The 1D force extract reads the member
 * actions stored for its case, gathers stations and six action columns per selected member, and
 * emits one result set per requested component with its overall minimum and maximum.
 */
using ZenviNia.Engineering;
using Rhino.Geometry;
using ZenviNia.Structure;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Rhino.NodeInCode;
using System.ServiceModel.Syndication;
using ZenviNia.Structure.Results;
using System.Text;
using Rhino.Geometry.Intersect;

/// <summary>
/// Keeps named result entries in the order they were added and looks them up by name without regard
/// to case; entries are created on demand by AddOrUpdate and GetOrCreate.
/// </summary>
internal class ResultRegistry
{

    internal List<ResultEntry> Entries = new List<ResultEntry>();

    internal List<string> Labels = new List<string>();

    internal List<string> Titles = new List<string>();



    /// <summary>
    /// Read by AddOrUpdate as a shortcut: when the name passed in equals LastName, the entry at
    /// LastIndex is used without a search.
    /// </summary>
    internal string LastName = "";

    internal int LastIndex = -1;
    internal ResultRegistry()
    {
    }
    /// <summary>
    /// Returns entry names in the order the entries were added.
    /// </summary>
    internal List<string> GetNames()
    {
        List<string> list = new List<string>();
        for (int i = 0; i < Entries.Count; ++i)
        {
            ResultEntry entry = Entries[i];
            list.Add(entry.Name);
        }
        return list;
    }
    internal List<string> GetDisplayLines()
    {
        List<string> list = new List<string>();
        for (int i = 0; i < Entries.Count; ++i)
        {
            ResultEntry entry = Entries[i];
            // Each line is the entry name and description joined by a fixed separator string from
            // the table.
            list.Add(entry.Name + StringTable.GetString(23336) + entry.Description);
        }
        return list;
    }
    /// <summary>
    /// Adds the element to the entry for name, creating that entry with a generated description if
    /// no entry matches. Placement and replacement of the element follow ResultEntry.AddElement.
    /// Always returns true.
    /// </summary>
    internal bool AddOrUpdate(ResultElement element, string name)
    {
        ResultEntry entry = null;
        if (LastIndex > -1)
        {
            entry = Entries[LastIndex];
        }
        // String.Compare here is case-sensitive while FindByName ignores case, so a name of "Beam"
        // against a LastName of "beam" still searches, and then matches an existing "beam" entry.
        if (String.Compare(LastName, name) != 0)
        {
            entry = FindByName(name);
            if (entry == null)
            {
                // New entries get a description made of a fixed prefix string followed by the
                // name.
                entry = new ResultEntry(name, StringTable.GetString(23355) + name);
                Entries.Add(entry);
            }
        }
        entry.AddElement(element);
        return true;
    }
    /// <summary>
    /// The caller's description is used only when a new entry is made; an existing entry keeps its
    /// own description.
    /// </summary>
    internal ResultEntry GetOrCreate(string name, string description)
    {
        ResultEntry existing = FindByName(name);
        ResultEntry entry;
        if (existing == null)
        {
            entry = new ResultEntry(name, description);
            Entries.Add(entry);
        }
        else
        {
            entry = existing;
        }
        return entry;
    }
    /// <summary>
    /// Linear scan that returns the first entry whose name matches ignoring case, or null when none
    /// does.
    /// </summary>
    internal ResultEntry FindByName(string name)
    {
        for (int i = 0; i < Entries.Count; ++i)
        {
            if (String.Compare(Entries[i].Name, name, true) == 0)
            {
                return Entries[i];
            }
        }
        return null;
    }
}



/// <summary>
/// A named group of result elements with a description; filled only through AddElement, Elements
/// stays sorted by ElementId with at most one element per id.
/// </summary>
internal class ResultEntry

{

    internal List<ResultElement> Elements = default(List<ResultElement>);

    /// <summary>
    /// Both fields start as the same table string and are overwritten by the constructor.
    /// </summary>
    internal string Description = StringTable.GetString(23404);

    internal string Name = StringTable.GetString(23404);

    internal List<string> Notes = new List<string>();

    internal List<string> Aliases = new List<string>();
    internal ResultEntry(string name, string description)
    {
        Name = name;
        Description = description;
        Elements = new List<ResultElement>();
    }
    /// <summary>
    /// Inserts the element so Elements stays in ascending ElementId order, scanning from the end.
    /// An element whose id is already present replaces the old one. Example: ids [2, 5, 9] plus 6:
    /// 9 is larger so the scan steps back, 5 is smaller, so 6 goes in at index 2, giving [2, 5, 6,
    /// 9]. Always returns true.
    /// </summary>
    internal bool AddElement(ResultElement element)
    {
        int num = Elements.Count - 1;
        while (num >= 0)
        {
            int existingId = Elements[num].ElementId;
            int id = element.ElementId;
            if (existingId > id)
            {
                num--;
                continue;
            }
            if (existingId == id)
            {
                Elements[num] = element;
                break;
            }
            Elements.Insert(num + 1, element);
            break;
        }
        // The scan fell off the front, because the list was empty or every id was larger, so the
        // element goes first; after a break num is at least 0, so this never inserts a second
        // time.
        if (num < 0)
        {
            Elements.Insert(0, element);
        }
        return true;
    }
}

namespace ZenviNia.Structure.Results
{
    /// <summary>
    /// Settings for 1D result extraction; neither constructor changes Floor and Ceiling from 0 and
    /// 1.
    /// </summary>
    public class Results1DOption
    {
        internal int IntermediateCount = 0;
        internal bool AbsoluteValues = false;
        internal double Floor = 0, Ceiling = 1;
        /// <summary>
        /// Shared default; this class does not copy it into IntermediateCount, which stays 0 unless
        /// passed in.
        /// </summary>
        internal static int DefaultCount = 32;
        public Results1DOption()
        { }
        public Results1DOption(bool absoluteVals, int numIntermediate = 0)
        {
            AbsoluteValues = absoluteVals;
            IntermediateCount = numIntermediate;
        }
    }

    /// <summary>
    /// Settings for 2D results; Top defaults to true.
    /// </summary>
    public class Results2DOption

    {
        internal bool Top = true;
        internal bool AbsoluteValues = false;
        internal double Floor = 0, Ceiling = 1;
        public Results2DOption()


        { }


        public Results2DOption(bool top, bool absoluteVals, double floor, double ceiling)


        {


            Top = top;


            AbsoluteValues = absoluteVals;


            // Floor is raised to at least 0 and Ceiling lowered to at most 1, so -0.2 and 1.5
            // become 0 and 1, while values already inside 0 to 1 pass unchanged.
            Floor = Math.Max(0, floor);


            Ceiling = Math.Min(ceiling, 1);


        }


    }
}

/// <summary>
/// One element's results: its id and the samples along it.
/// </summary>
internal class ResultElement
{
    internal int ElementId = 0;
    internal List<ResultSample> Points = default(List<ResultSample>);
    internal ResultElement(int id)
    {
        ElementId = id;
        Points = new List<ResultSample>();
    }
}

internal class ResultSample
{
    internal double Coordinate = 0;
    /// <summary>
    /// Holds the list passed in, not a copy, so later changes by the caller show here.
    /// </summary>
    internal List<double> Values = default(List<double>);
    internal ResultSample(double coordinate, List<double> values)
    {
        Coordinate = coordinate;
        Values = values;
    }
}

namespace ZenviNia.Structure.Results
{
    /// <summary>
    /// Base for extracts: the element ids, the result case, and the model used to resolve case
    /// names. Both virtual builders return null here.
    /// </summary>
    public abstract class ResultsExtract : object
    {


        /// <summary>
        /// Returns the internal list itself, so callers can change the ids the extract will read.
        /// </summary>
        public List<int> getIDs()


        { return ElementIds; }


        internal List<int> ElementIds = new List<int>();


        /// <summary>
        /// Stays -1 unless a constructor sets a case number.
        /// </summary>
        internal int ResultCase = -1;


        internal StructureAnalysisModel Model = null;


        public ResultsExtract()


        { }


        /// <summary>
        /// Keeps the caller's list rather than copying it; ResultCase stays -1.
        /// </summary>
        public ResultsExtract(List<int> ids, StructureAnalysisModel mb)


        {


            ElementIds = ids;


            Model = mb;


        }


        public ResultsExtract(List<int> ids, int resultcase, StructureAnalysisModel mb)


        {


            ResultCase = resultcase;


            ElementIds = ids;


            Model = mb;


        }


        /// <summary>
        /// Starts from the field's fresh list and adds the single id to it.
        /// </summary>
        protected ResultsExtract(int id, int resultcase, StructureAnalysisModel mb)


        {


            ResultCase = resultcase;


            ElementIds.Add(id);


            Model = mb;


        }


        /// <summary>
        /// Looks the case number up first among load cases and then among case combinations, and
        /// returns the first name found, or a fixed table string when neither lookup gives one.
        /// Both lookups use the same number, so a load case at that number takes precedence over a
        /// combination with it.
        /// </summary>
        internal string GetCaseName()


        {


            ZenviNia.Structure.StructLoads.StructLoadCase structLoadCase = Model.Collections.LoadCases[ResultCase];


            if (structLoadCase != null)
            {


                return structLoadCase.Name;


            }


            ZenviNia.Structure.StructLoads.StructLoadCaseCombination structLoadCaseCombination = Model.Collections.CaseCombinations[ResultCase];


            if (structLoadCaseCombination == null)
            {


                return StringTable.GetString(23404);


            }


            return structLoadCaseCombination.Name;


        }


        internal virtual object CreateResultObject(SGResultsStore store, string source)


        {


            return null;


        }


        internal virtual List<object> BuildResultSets(SGResultsStore store, string source)


        {


            return null;


        }


    }


    /// <summary>
    /// Adds 1D options to the base extract; CreateResultObject still returns null at this level.
    /// </summary>
    public abstract class ResultsExtract1d : ResultsExtract


    {


        internal Results1DOption Options = null;


        public ResultsExtract1d()


        { }


        public ResultsExtract1d(List<int> elements, int resultcase, Results1DOption opt, StructureAnalysisModel mb)


          : base(elements, resultcase, mb)


        {


            Options = opt;


        }


        internal override object CreateResultObject(SGResultsStore store, string source)


        {
            return null;


        }


    }


    /// <summary>
    /// Extracts member forces and moments for one result case, reporting only the components whose
    /// flags are set.
    /// </summary>
    public class ResultsExtract1dForce : ResultsExtract1d


    {


        /// <summary>
        /// Set from the constructor's Fx, Fy, Fz, Mxx, Myy and mZZ arguments in that order, which
        /// map to action columns 0 to 5 in BuildResultSets.
        /// </summary>
        internal bool ReportFx = false, ReportFy = false, ReportFz = false, ReportMxx = false, ReportMyy = false, ReportMzz = false;


        public ResultsExtract1dForce()


        { }


        public ResultsExtract1dForce(List<int> elements, int resultcase, bool Fx, bool Fy, bool Fz,


          bool Mxx, bool Myy, bool mZZ, Results1DOption opt, StructureAnalysisModel mb)


          : base(elements, resultcase, opt, mb)


        {


            ReportFx = Fx;


            ReportFy = Fy;


            ReportFz = Fz;


            ReportMxx = Mxx;


            ReportMyy = Myy;


            ReportMzz = mZZ;


        }


        /// <summary>
        /// Builds one result set per enabled flag, in the order Fx, Fy, Fz, Mxx, Myy, Mzz, each
        /// covering all selected members found in the case. Returns an empty list when the case has
        /// no stored member actions or when none of the ids is found.
        /// </summary>
        internal override List<object> BuildResultSets(SGResultsStore store, string source)


        {


            List<object> list = new List<object>();


            // Parallel lists: index k of list2 is a member id, and index k of list3 to list9 holds
            // that member's stations and its six action columns.
            List<int> list2 = new List<int>();


            List<List<double>> list3 = new List<List<double>>();


            List<List<double>> list4 = new List<List<double>>();


            List<List<double>> list5 = new List<List<double>>();


            List<List<double>> list6 = new List<List<double>>();


            List<List<double>> list7 = new List<List<double>>();


            List<List<double>> list8 = new List<List<double>>();


            List<List<double>> list9 = new List<List<double>>();


            // The case name is resolved before the store check, so it is looked up even when the
            // method returns early.
            string text = GetCaseName();
            List<MemberActionResult> list10 = null;
            // A missing key leaves list10 null, which leads to the message and the early return.
            store.MemberActionsByCase.TryGetValue(ResultCase, out list10);
            if (list10 == null)
            {


                valleBex.printMessage(StringTable.GetString(23380) + ResultCase.ToString());


                return list;


            }


            // Follows the order of ElementIds; an id with no member result in the case is skipped
            // without notice, and a repeated id yields a repeated member.
            foreach (int num in ElementIds)


            {


                // Takes the first result whose mID matches.
                MemberActionResult bar = list10.Select((MemberActionResult x) => x).Where((MemberActionResult x) => x.mID == num).FirstOrDefault<MemberActionResult>();


                if (bar != null)


                {


                    list2.Add(bar.mID);


                    list3.Add(bar.MemberActions.Select((MemberAction x) => x.Station).ToList<double>());


                    // Each MemberAction is read at indexes 0 to 5, so ActionValues must hold at
                    // least six values; one list per column keeps the values aligned with the
                    // stations.
                    list4.Add(bar.MemberActions.Select((MemberAction x) => x.ActionValues[0]).ToList<double>());


                    list5.Add(bar.MemberActions.Select((MemberAction x) => x.ActionValues[1]).ToList<double>());


                    list6.Add(bar.MemberActions.Select((MemberAction x) => x.ActionValues[2]).ToList<double>());


                    list7.Add(bar.MemberActions.Select((MemberAction x) => x.ActionValues[3]).ToList<double>());


                    list8.Add(bar.MemberActions.Select((MemberAction x) => x.ActionValues[4]).ToList<double>());


                    list9.Add(bar.MemberActions.Select((MemberAction x) => x.ActionValues[5]).ToList<double>());


                }


            }


            // With no selected member found in the case there is nothing to report, and Min and Max
            // below need at least one value.
            if (list2.Count == 0)
                return list;
            double num2 = 0, num3 = 0;


            if (ReportFx)


            {


                // Min and Max span every value of every found member, so all members share one
                // range; for example, Fx values [1, -3] and [4, 2] give a minimum of -3 and a
                // maximum of 4.
                num2 = list4.SelectMany((List<double> x) => x).Min();


                num3 = list4.SelectMany((List<double> x) => x).Max();


                // The maximum is passed before the minimum; the three force components share one
                // second label string and the three moments share another.
                list.Add(new ResultSet1dElements(list2, text, StringTable.GetString(22658), StringTable.GetString(22667), list3, list4, num3, num2));


            }


            if (ReportFy)


            {


                num2 = list5.SelectMany((List<double> x) => x).Min();


                num3 = list5.SelectMany((List<double> x) => x).Max();


                list.Add(new ResultSet1dElements(list2, text, StringTable.GetString(22664), StringTable.GetString(22667), list3, list5, num3, num2));


            }


            if (ReportFz)


            {


                num2 = list6.SelectMany((List<double> x) => x).Min();


                num3 = list6.SelectMany((List<double> x) => x).Max();


                list.Add(new ResultSet1dElements(list2, text, StringTable.GetString(22669), StringTable.GetString(22667), list3, list6, num3, num2));


            }


            if (ReportMxx)


            {


                num2 = list7.SelectMany((List<double> x) => x).Min();


                num3 = list7.SelectMany((List<double> x) => x).Max();


                list.Add(new ResultSet1dElements(list2, text, StringTable.GetString(22674), StringTable.GetString(22679), list3, list7, num3, num2));


            }


            if (ReportMyy)


            {


                num2 = list8.SelectMany((List<double> x) => x).Min();


                num3 = list8.SelectMany((List<double> x) => x).Max();


                list.Add(new ResultSet1dElements(list2, text, StringTable.GetString(22683), StringTable.GetString(22679), list3, list8, num3, num2));


            }


            if (ReportMzz)


            {


                num2 = list9.SelectMany((List<double> x) => x).Min();


                num3 = list9.SelectMany((List<double> x) => x).Max();


                list.Add(new ResultSet1dElements(list2, text, StringTable.GetString(22680), StringTable.GetString(22679), list3, list9, num3, num2));


            }


            return list;


        }


    }


}
