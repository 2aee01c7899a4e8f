namespace ZenviNia.Structure.Elements
{
    /// <summary>
    /// Finite element generation options: triangulate (correction), node tolerance in metres
    /// (negative: the document tolerance), lowest node and element numbers.
    /// </summary>
    public class FiniteElementOptions
    {
        public bool mCorrection;
        public double mToleranceMetre = 0.0005;
        public int mLowNode = 1, mLowElem = 1;
        public FiniteElementOptions() { }
        public FiniteElementOptions(bool correction, double toleranceMetre, int lowNode, int lowElem)
        {
            mCorrection = correction; mToleranceMetre = toleranceMetre; mLowNode = lowNode; mLowElem = lowElem;
        }
    }
}
