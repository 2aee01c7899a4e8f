/*
 * Collects first-mode buckling results for a chosen set of cases. CreateResultObject throws when
 * the store holds no buckling factors and keeps only mode 1. It then keeps the results whose case
 * is in mCases and resolves to a combination or load case in the model. From these it fills
 * parallel lists for ResultSetBucklingFactors: case, mode, load factor, tolerance, iteration
 * count, and the nodes and axes of largest translation and rotation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.Structure.Results
{
    public class ResultsExtractBucklingFactor : ResultsExtract
    {
        public List<int> mCases = new List<int>();
        public ResultsExtractBucklingFactor() : base() { }

        /// <summary>
        /// This constructor sets only mCases and Model. ResultCase and the element IDs keep
        /// whatever the base's parameterless constructor gives them.
        /// </summary>
        public ResultsExtractBucklingFactor(List<int> resultcases, StructureAnalysisModel sm)
        {
            mCases = resultcases;
            Model = sm;
        }

        internal override object CreateResultObject(SGResultsStore res, string unitText)
        {
            List<StructLoadAggregate> loadCases = new List<StructLoadAggregate>();
            List<int> modes = new List<int>();
            List<double> loadFactors = new List<double>();
            List<double> tolerances = new List<double>();
            List<int> iterations = new List<int>();
            List<StructNode> maxTrans = new List<StructNode>();
            List<StructNode> maxRot = new List<StructNode>();
            List<AXIS> maxTransAxis = new List<AXIS>();
            List<AXIS> maxRotAxis = new List<AXIS>();
            if (res.BucklingFactors.Count < 1)
                throw new Exception("Results Buckling Factors: No results stored");

            // Filtering to mode 1 means each case contributes at most one entry per stored mode-1
            // record.
            List<SGBucklingFactorResult> blist = res.BucklingFactors.Where(x => x.mMode == 1).Select(x => x).ToList();

            foreach (SGBucklingFactorResult r in blist)
            {
                if (mCases.Contains(r.mCase))
                {
                    // Combinations are checked before load cases, so an ID present in both
                    // resolves to the combination. A case found in neither is skipped before any
                    // value is added, which keeps every list the same length.
                    if (Model.Collections.CaseCombinations.getByID(r.mCase) != null)
                        loadCases.Add(Model.Collections.CaseCombinations.getByID(r.mCase));
                    else if (Model.Collections.LoadCases.getByID(r.mCase) != null)
                        loadCases.Add(Model.Collections.LoadCases.getByID(r.mCase));
                    else
                        continue;
                    modes.Add(r.mMode); loadFactors.Add(r.mLoadFactor); tolerances.Add(r.mTolerance); iterations.Add(r.mInterations);
                    // The node lookups are not checked against null, unlike the case lookup above,
                    // so whatever getByID returns is added as is.
                    maxTrans.Add(Model.Collections.Nodes.getByID(r.mNodeMaxTrans));
                    maxRot.Add(Model.Collections.Nodes.getByID(r.mNodeMaxRot));
                    maxTransAxis.Add(r.mTransAxis);
                    maxRotAxis.Add(r.mRotatationAxis);
                }
            }
            return new ResultSetBucklingFactors("Buckling Factor", loadCases, modes, loadFactors, tolerances, iterations, maxTrans, maxTransAxis, maxRot, maxRotAxis);
        }
    }
}
