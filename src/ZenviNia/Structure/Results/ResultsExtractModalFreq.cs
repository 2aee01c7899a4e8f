/*
 * Builds a ResultSetModalFreq for one result case from a results store. It first requires that
 * frequency results exist, then keeps only the frequency rows and mode-shape rows for ResultCase.
 * Next it resolves a text label from the model's load book, then splits the frequency rows into
 * parallel per-mode lists. Finally it groups the mode-shape rows by mode number.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Rhino.Geometry;

namespace ZenviNia.Structure.Results
{
    public class ResultsExtractModalFreq : ResultsExtract
    {
        public ResultsExtractModalFreq() : base() { }
        public ResultsExtractModalFreq(int resultcase, StructureAnalysisModel sm) { ResultCase = resultcase; Model = sm; }
        internal override object CreateResultObject(SGResultsStore ds, string section)
        {
            // Checks the whole store rather than this case, so a store whose frequencies are all
            // for other cases passes this check and yields empty lists.
            if (ds.DynamicFrequencies.Count < 1)
                throw new Exception("no SGResults.global.modalResult");
            List<DynamicFrequencyResult> gpresults = ds.DynamicFrequencies.Where(x => x.CaseNumber == ResultCase).Select(x => x).ToList();
            List<DynamicModeShapeResult> mpresults = ds.DynamicModeShapes.Where(x => x.mCase == ResultCase).Select(x => x).ToList();
            string loadCase = "";
            // A combination with this ID takes precedence over a plain load case. If neither
            // exists, the label stays empty.
            ZenviNia.Structure.StructLoads.StructLoadCaseCombination lc = Model.mLoadBook.getByID<ZenviNia.Structure.StructLoads.StructLoadCaseCombination>(ResultCase);
            ZenviNia.Structure.StructLoads.StructLoadCase l = Model.mLoadBook.getByID<ZenviNia.Structure.StructLoads.StructLoadCase>(ResultCase);
            if (lc != null)
                loadCase = lc.constructLabel;
            else if (l != null)
                loadCase = l.constructLabel;
            // Every later list follows the order of gpresults, so index i refers to the same
            // frequency row throughout.
            List<int> modes = gpresults.Select(x => x.ModeNumber).ToList();
            List<double> periods = gpresults.Select(x => x.Frequency).ToList();
            List<double> freqs = gpresults.Select(x => x.ModalMass).ToList();
            List<double> freqtols = gpresults.Select(x => x.Participation).ToList();
            List<int> iterations = gpresults.Select(x => x.Iterations).ToList();
            List<Vector3d> mass = gpresults.Select(x => x.Direction).ToList();
            List<List<int>> masterindexsets = new List<List<int>>();
            List<List<Vector3d>> translations = new List<List<Vector3d>>();
            List<List<Vector3d>> rotations = new List<List<Vector3d>>();
            // Each of the three lists is filtered separately per mode, so an entry is appended for
            // every element of modes. A repeated mode number gives repeated groups, and a mode
            // with no shape rows gives an empty inner list.
            foreach(int mode in modes)
            {
                masterindexsets.Add(mpresults.Where(x => x.ModeNumber == mode).Select(x => x.mID).ToList());
                translations.Add(mpresults.Where(x => x.ModeNumber == mode).Select(x => x.Translation).ToList());
                rotations.Add(mpresults.Where(x => x.ModeNumber == mode).Select(x => x.Rotation).ToList());
            }
            return new ResultSetModalFreq(loadCase, modes, freqs, periods, freqtols, iterations, mass, translations, rotations);
        }
    }
}
