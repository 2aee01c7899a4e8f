/*
 * Base for the 2D result extractors: it passes elements, case and model to ResultsExtract and
 * keeps the 2D options in Options.
 */
using System.Collections.Generic;
using Rhino.Geometry;

namespace ZenviNia.Structure.Results
{
    public class ResultsExtract2d : ResultsExtract
    {
        internal Results2DOption Options;
        public ResultsExtract2d() : base() { }
        public ResultsExtract2d(List<int> elements, int resultcase, Results2DOption opt, StructureAnalysisModel mb)
            : base(elements, resultcase, mb)
        {
            Options = opt;
        }
    }
}
