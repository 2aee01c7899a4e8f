/*
 * Extracts support reactions for one result case. ResultsExtractBaseReaction sums every stored
 * reaction force of the case into one ResultBaseReaction. ResultsExtractNodeReactionF and
 * ResultsExtractNodeReactionM walk the requested node IDs and build a ResultSetNode of force or
 * moment vectors, tracking the longest and shortest vector. All three first filter the results
 * store by ResultCase and take the case name from a combination with that ID before a load case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;

namespace ZenviNia.Structure.Results
{
    public class ResultsExtractBaseReaction : ResultsExtract
    {
        /// <summary>
        /// Passes 0 as the single ID. This CreateResultObject never reads ElementIds and sums every
        /// node stored for the case.
        /// </summary>
        public ResultsExtractBaseReaction(int resultcase, StructureAnalysisModel mb) : base(0, resultcase, mb) { }
        internal override object CreateResultObject(SGResultsStore res, string unitText)
        {
            Vector3d long_vector = Vector3d.Unset;
            Vector3d max = Vector3d.Unset;
            List<Vector3d> displacements = new List<Vector3d>();
            List<int> nodeIDs = new List<int>();

            // If the case has no reaction, an empty vector list is returned instead of a
            // ResultBaseReaction.
            List<ResultNodeReactionForce> lres = res.NodeReactionForces.Select(x => x).Where(x => x.mCase == ResultCase).ToList();
            if (lres.Count < 1)
            {
                valleBex.printMessage("Base Reaction: Load Case/Combination not found: " + ResultCase.ToString());
                return displacements;
            }
            string loadNames = "";
            ZenviNia.Structure.StructLoads.StructLoadCaseCombination lcc = Model.Collections.CaseCombinations.getByID(ResultCase);
            ZenviNia.Structure.StructLoads.StructLoadCase lc = Model.Collections.LoadCases.getByID(ResultCase);
            if (lcc != null)
                loadNames = lcc.mName;
            else if (lc != null)
                loadNames = lc.mName;

            // Example: reactions (1,0,10) and (-1,2,5) sum to (0,2,15).
            double sumX = 0, sumY = 0, sumZ = 0;
            foreach (ResultNodeReactionForce r in lres)
            {
                Vector3d v = r.ReactionForce;
                sumX += v.X; sumY += v.Y; sumZ += v.Z;
            }
            // The three moment arguments are passed as zero and the point as the origin, so only
            // the summed force carries data.
            return new ResultBaseReaction(loadNames, "Base Reaction", "", sumX, sumY, sumZ, 0, 0, 0, Point3d.Origin);
        }
    }
    public class ResultsExtractNodeReactionF : ResultsExtract
    {
        public ResultsExtractNodeReactionF(List<int> ids, int resultcase, StructureAnalysisModel mb) : base(ids, resultcase, mb)
        {
        }
        /// <summary>
        /// Single-ID overload that forwards to the matching base constructor.
        /// </summary>
        public ResultsExtractNodeReactionF(int id, int resultcase, StructureAnalysisModel mb) : base(id, resultcase, mb)
        {
        }

        /// <summary>
        /// Returns a new empty list on each call and reads no results.
        /// </summary>
        internal List<object> EmptyObjects()
        {
            List<object> rep = new List<object>();
            return rep;
        }

        internal override object CreateResultObject(SGResultsStore res, string unitText)
        {
            Vector3d long_vector = Vector3d.Unset;
            Vector3d max = Vector3d.Unset;
            List<Vector3d> displacements = new List<Vector3d>();
            List<int> nodeIDs = new List<int>();

            // Filtering by case first keeps the per-node search below to this case's reactions.
            List<ResultNodeReactionForce> lres = res.NodeReactionForces.Select(x => x).Where(x => x.mCase == ResultCase).ToList();
            if (lres.Count < 1)
            {
                valleBex.printMessage("Results Reaction Forces: Load Case/Combination not found: " + ResultCase.ToString());
                return displacements;
            }

            string loadNames = "";
            ZenviNia.Structure.StructLoads.StructLoadCaseCombination lcc = Model.Collections.CaseCombinations.getByID(ResultCase);
            ZenviNia.Structure.StructLoads.StructLoadCase lc = Model.Collections.LoadCases.getByID(ResultCase);
            if (lcc != null)
                loadNames = lcc.mName;
            else if (lc != null)
                loadNames = lc.mName;

            // Unlike the displacement and moment extractors, every requested ID is added. A node
            // with no reaction gets Vector3d.Zero, so nodeIDs and displacements match ElementIds
            // in length and order, and these zero entries take no part in the length tracking.
            foreach (int i in ElementIds)
            {
                nodeIDs.Add(i);
                ResultNodeReactionForce r = lres.Where(x => x.mID == i).FirstOrDefault();
                if (r == null)
                {
                    displacements.Add(Vector3d.Zero);
                    continue;
                }
                Vector3d force = r.ReactionForce;
                // Both trackers are seeded from the first stored force; later forces are compared.
                if (max == Vector3d.Unset)
                    long_vector = max = force;
                displacements.Add(force);
                // max ends up holding the shortest force, which is passed as the last
                // ResultSetNode argument, while long_vector holds the longest. Example: forces of
                // length 3, 8 and 2 leave max at length 2 and long_vector at length 8.
                if (force.Length < max.Length)
                    max = force;
                if (force.Length > long_vector.Length)
                    long_vector = force;
            }
            // If every requested node lacked a reaction, both trackers stay Vector3d.Unset, while
            // displacements holds only zero vectors.
            return new ResultSetNode(nodeIDs, loadNames, "Reaction Force", StringTable.GetString(9957), displacements, long_vector, max);
        }
    }

    public class ResultsExtractNodeReactionM : ResultsExtract
    {
        public ResultsExtractNodeReactionM(List<int> ids, int resultcase, StructureAnalysisModel mb) : base(ids, resultcase, mb)
        {
        }

        /// <summary>
        /// Returns a new empty list on each call and reads no results.
        /// </summary>
        internal List<object> EmptyObjects()
        {
            List<object> rep = new List<object>();
            return rep;
        }

        internal override object CreateResultObject(SGResultsStore res, string unitText)
        {
            Vector3d long_vector = Vector3d.Unset;
            Vector3d max = Vector3d.Unset;
            List<Vector3d> displacements = new List<Vector3d>();
            List<int> nodeIDs = new List<int>();

            // Reads NodeReactionMoments rather than forces. The remaining flow mirrors
            // ResultsExtractNodeReactionF, except that nodes without a record are skipped.
            List<ResultNodeReactionMoment> lres = res.NodeReactionMoments.Select(x => x).Where(x => x.mCase == ResultCase).ToList();
            if (lres.Count < 1)
            {
                valleBex.printMessage("Results Reaction Forces: Load Case/Combination not found: " + ResultCase.ToString());
                return displacements;
            }

            string loadNames = "";
            ZenviNia.Structure.StructLoads.StructLoadCaseCombination lcc = Model.Collections.CaseCombinations.getByID(ResultCase);
            ZenviNia.Structure.StructLoads.StructLoadCase lc = Model.Collections.LoadCases.getByID(ResultCase);
            if (lcc != null)
                loadNames = lcc.mName;
            else if (lc != null)
                loadNames = lc.mName;

            foreach (int i in ElementIds)
            {
                // Nodes without a moment record are dropped, so nodeIDs may be shorter than
                // ElementIds but stays aligned with displacements.
                ResultNodeReactionMoment r = lres.Select(x => x).Where(x => x.mID == i).FirstOrDefault();
                if (r != null)
                {
                    Vector3d moment = r.ReactionMoment;
                    // Both trackers are seeded from the first moment. After the loop, max holds
                    // the shortest moment and long_vector the longest.
                    if (max == Vector3d.Unset)
                        long_vector = max = moment;
                    nodeIDs.Add(r.mID);
                    displacements.Add(moment);
                    if (moment.Length < max.Length)
                        max = moment;
                    if (moment.Length > long_vector.Length)
                        long_vector = moment;
                }
            }
            return new ResultSetNode(nodeIDs, loadNames, "Reaction Moment", StringTable.GetString(10099), displacements, long_vector, max);
        }
    }

}
