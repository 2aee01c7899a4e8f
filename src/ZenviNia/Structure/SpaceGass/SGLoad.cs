/*
 * Plain data holders for load settings: a base with a load category and a sub-load number that
 * defaults to 1, and a derived point-load variant that adds repetition counts and increments. The
 * derived full constructor sets the load count, sub-load increment and position increment, while
 * the member count and member increment keep their default of 0.
 */
namespace ZenviNia.Structure.SpaceGass
{
    public class SGLoadAttributes
    {

        public int LoadCategory;
        public int SubLoad = 1;
        public SGLoadAttributes() { }
        /// <summary>
        /// Arguments come in the order sub-load then category, the reverse of the field order, so
        /// swapped integers compile silently.
        /// </summary>
        public SGLoadAttributes(int subLoad, int loadCategory) { SubLoad = subLoad; LoadCategory = loadCategory; }
    }
    public class SGLoadBeamPointAttributes : SGLoadAttributes
    {
        public int NumberLoadsToBeGenerated = 1;
        public int NumberOfLoadedMembers = 0;
        public int SubLoadIncrementNumber = 1;
        public int MemberNumberIncrement = 0;
        public double LoadPositionIncrement = 0;

        public SGLoadBeamPointAttributes() { }
        public SGLoadBeamPointAttributes(int subLoad, int loadCategory, int numberOfLoads, int subLoadIncrement, double incrementPosRatio) : base(subLoad, loadCategory)
        {
            NumberLoadsToBeGenerated = numberOfLoads; SubLoadIncrementNumber = subLoadIncrement; LoadPositionIncrement = incrementPosRatio;
        }
    }

}
