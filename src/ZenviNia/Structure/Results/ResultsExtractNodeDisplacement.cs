/*
 * Extracts node displacement vectors for one result case and declares the 2D result extractor
 * subclasses. ResultsExtractNodeDisplacement filters the stored displacements to ResultCase and
 * names the case from the model's combinations or load cases. It then walks the requested node
 * IDs, collecting each found displacement and tracking the shortest and longest vectors for
 * ResultSetNode. The 2D subclasses add only constructors and, in all but
 * ResultsExtract2dPrincipalStress, internal Show flags that default to false.
 */
using System;
using System.Linq;
using Rhino.Geometry;
using System.Collections.Generic;

namespace ZenviNia.Structure.Results
{
    public class ResultsExtractNodeDisplacement : ResultsExtract
    {
        public ResultsExtractNodeDisplacement(List<int> ids, int resultcase, StructureAnalysisModel mb) : base(ids, resultcase, mb)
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
            Vector3d short_vector = Vector3d.Unset;
            List<Vector3d> displacements = new List<Vector3d>();
            List<int> nodeIDs = new List<int>();

            // The case filter runs once, so the per-node search below scans only this case's
            // records.
            List<ResultNodeDisplacement> lres = res.NodeDisplacements.Select(x => x).Where(x => x.mCase == ResultCase).ToList();
            if(lres.Count < 1)
            {
                valleBex.printMessage("Results Node Displacement: Load Case/Combination not found: " + ResultCase.ToString());
                // When no record matches the case, the empty List<Vector3d> is returned instead of
                // a ResultSetNode, so callers receive a different type here.
                return displacements;
            }

            string loadNames = "";
            // A combination's name takes precedence over a load case with the same ID. If neither
            // exists, loadNames stays empty.
            ZenviNia.Structure.StructLoads.StructLoadCaseCombination lcc = Model.Collections.CaseCombinations.getByID(ResultCase);
            ZenviNia.Structure.StructLoads.StructLoadCase lc = Model.Collections.LoadCases.getByID(ResultCase);
            if (lcc != null)
                loadNames = lcc.mName;
            else if (lc != null)
                loadNames = lc.mName;

            foreach (int i in ElementIds)
            {
                // Nodes with no record for this case are skipped, so nodeIDs and displacements
                // stay aligned but may be shorter than ElementIds.
                ResultNodeDisplacement r = lres.Select(x => x).Where(x => x.mID == i).FirstOrDefault();
                if (r != null)
                {
                    Vector3d disp = r.Displacement;
                    // Both trackers are seeded from the first vector; later vectors are compared.
                    if (short_vector == Vector3d.Unset)
                        long_vector = short_vector = disp;
                    nodeIDs.Add(r.mID);
                    displacements.Add(disp);
                    // short_vector holds the shortest vector found, and long_vector the longest.
                    if (disp.Length < short_vector.Length)
                        short_vector = disp;
                    if (disp.Length > long_vector.Length)
                        long_vector = disp;
                }
            }
            // If no requested node had a record, both trackers are still Vector3d.Unset here.
            // Example: displacement lengths 2, 5 and 1 end with short_vector at length 1 and
            // long_vector at length 5.
            return new ResultSetNode(nodeIDs, loadNames, "Node Displacement", StringTable.GetString(22888), displacements, long_vector, short_vector);
        }
    }
    
    /// <summary>
    /// Adds nothing to ResultsExtract2d beyond its own type and constructors.
    /// </summary>
    public class ResultsExtract2dPrincipalStress : ResultsExtract2d
    {
        public ResultsExtract2dPrincipalStress() : base() { }
        public ResultsExtract2dPrincipalStress(List<int> elements, int resultcase, Results2DOption opt, StructureAnalysisModel mb)
            : base(elements, resultcase, opt, mb)
        { }
    }

    public class ResultsExtract2dProjectStress : ResultsExtract2d
    {
        /// <summary>
        /// Each stress component flag starts false, and only the parameterless constructor is
        /// declared.
        /// </summary>
        internal bool ShowStressX = false, ShowStressY = false, ShowStressXY = false, ShowStressMax = false, ShowStressMin = false;
        public ResultsExtract2dProjectStress() : base() { }
    }

    public class ResultsExtract2dDerivedStress : ResultsExtract2d
    {
        internal bool ShowDerivedStressX = false, ShowDerivedStressY = false, ShowDerivedStressXY = false, ShowDerivedStressMax = false, ShowDerivedStressMin = false;
        public ResultsExtract2dDerivedStress() : base() { }
    }

    public class ResultsExtract2dDerivedForces : ResultsExtract2d
    {
        /// <summary>
        /// All six force and moment flags start false.
        /// </summary>
        internal bool ShowForceNx = false, ShowForceNy = false, ShowForceNxy = false, ShowMomentMx = false, ShowMomentMy = false, ShowMomentMxy = false;
        public ResultsExtract2dDerivedForces() : base() { }
    }

    public class ResultsExtract2dProjectStrain : ResultsExtract2d
    {
        internal bool ShowStrainX = false, ShowStrainY = false, ShowStrainXY = false, ShowStrainMax = false, ShowStrainMin = false;
        public ResultsExtract2dProjectStrain() : base() { }
    }

    public class ResultsExtract2dDerivedStrain : ResultsExtract2d
    {
        internal bool ShowDerivedStrainX = false, ShowDerivedStrainY = false, ShowDerivedStrainXY = false, ShowDerivedStrainMax = false, ShowDerivedStrainMin = false;
        public ResultsExtract2dDerivedStrain() : base() { }
    }
}
