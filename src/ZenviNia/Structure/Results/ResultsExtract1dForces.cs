/*
 * Builds a 1D element force result set for one result case from the stored member actions.
 * CreateResultObject looks up the member-action list for ResultCase and walks the requested
 * element IDs in order. For each element it finds, it copies the station positions and six action
 * components into parallel per-element lists. These lists go to ResultSet1dElementForces together
 * with the case name from GetCaseName.
 */
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;
using Rhino.UI;

namespace ZenviNia.Structure.Results
{
    public class ResultsExtract1dForces : ResultsExtract1d
    {
        public ResultsExtract1dForces() : base() { }
        public ResultsExtract1dForces(List<int> elements, int resultcase, Results1DOption opt, StructureAnalysisModel mb)
            : base(elements, resultcase, opt, mb)
        { }

        internal override object CreateResultObject(SGResultsStore res, string unitText)
        {
            List<int> elementIDs = new List<int>();
            List<List<double>> locs = new List<List<double>>();
            List<List<double>> fx = new List<List<double>>();
            List<List<double>> fy = new List<List<double>>();
            List<List<double>> fz = new List<List<double>>();
            List<List<double>> mx = new List<List<double>>();
            List<List<double>> my = new List<List<double>>();
            List<List<double>> mz = new List<List<double>>();

            List<MemberActionResult> fs = null;
            // A missing key and a stored null list are handled the same way: a message is printed
            // and an empty result set is returned instead of throwing.
            if (!res.MemberActionsByCase.TryGetValue(ResultCase, out fs) || fs == null)
            {
                valleBex.printMessage("Results Element Forces: Load Case/Combination not found: " + ResultCase.ToString());
                return new ResultSet1dElementForces();
            }

            string loadNames = GetCaseName();
            foreach (int i in ElementIds)
            {
                // Only the first record with a matching mID is used, and IDs with no record are
                // skipped. elementIDs may therefore be shorter than ElementIds, but it stays
                // index-aligned with locs and the six action lists.
                MemberActionResult r = fs.Select(x => x).Where(x => x.mID == i).FirstOrDefault();
                if (r == null)
                    continue;

                elementIDs.Add(r.mID);
                locs.Add(r.MemberActions.Select(x => x.Station).ToList());
                // ActionValues is read by fixed positions 0 to 5 into fx, fy, fz, mx, my and mz,
                // so each entry needs at least six values. Example: an element with three stations
                // adds one three-item list to each of the seven lists.
                fx.Add(r.MemberActions.Select(x => x.ActionValues[0]).ToList());
                fy.Add(r.MemberActions.Select(x => x.ActionValues[1]).ToList());
                fz.Add(r.MemberActions.Select(x => x.ActionValues[2]).ToList());
                mx.Add(r.MemberActions.Select(x => x.ActionValues[3]).ToList());
                my.Add(r.MemberActions.Select(x => x.ActionValues[4]).ToList());
                mz.Add(r.MemberActions.Select(x => x.ActionValues[5]).ToList());
            }

            return new ResultSet1dElementForces(elementIDs, loadNames, StringTable.GetString(22942), StringTable.GetString(23001), locs, fx, fy, fz, mx, my, mz);
        }
    }
}
