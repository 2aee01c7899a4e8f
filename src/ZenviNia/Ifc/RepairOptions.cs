/*
 * Holds repair settings with their defaults in a mutable object. Each property only reads or
 * writes its own private backing field, so nothing is validated or derived here. Any value,
 * including negative numbers or null paths, is stored exactly as given.
 */
namespace ZenviNia.Ifc
{
    public class RepairOptions
    {
        double mDeviationTolerance = 0.005;
        public double DeviationTolerance { get { return mDeviationTolerance; } set { mDeviationTolerance = value; } }
        double mBoundingBoxPlanDimensionThreshold = 0.01;
        public double BoundingBoxPlanDimensionThreshold { get { return mBoundingBoxPlanDimensionThreshold; } set { mBoundingBoxPlanDimensionThreshold = value; } }
        int mCapElementGenerations = 0;
        public int CapElementGenerations { get { return mCapElementGenerations; } set { mCapElementGenerations = value; } }
        /// <summary>
        /// All four boolean flags in this class default to true, so a caller turns one of them off
        /// by setting it to false.
        /// </summary>
        bool mIFC2x3ShapeRepresentations = true;
        public bool IFC2x3ShapeRepresentations { get { return mIFC2x3ShapeRepresentations; } set { mIFC2x3ShapeRepresentations = value; } }
        bool mEnforceUniqueIds = true;
        public bool EnforceUniqueIds { get { return mEnforceUniqueIds; } set { mEnforceUniqueIds = value; } }
        double mBoundingBoxDiagonalThreshold = 0;
        public double BoundingBoxDiagonalThreshold { get { return mBoundingBoxDiagonalThreshold; } set { mBoundingBoxDiagonalThreshold = value; } }
        bool mEnforceProjectBasePoint = true;
        public bool EnforceProjectBasePoint { get { return mEnforceProjectBasePoint; } set { mEnforceProjectBasePoint = value; } }
        bool mSplitDisjointMesh = true;
        public bool SplitDisjointMesh { get { return mSplitDisjointMesh; } set { mSplitDisjointMesh = value; } }
        /// <summary>
        /// Defaults to the directory that holds the executing assembly, read once when the object
        /// is created. ExcludedPath gets the same default separately, so changing one path never
        /// changes the other.
        /// </summary>
        string mDecimatedPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
        public string DecimatedPath { get { return mDecimatedPath; } set { mDecimatedPath = value; } }
        string mExcludedPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
        public string ExcludedPath { get { return mExcludedPath; } set { mExcludedPath = value; } }
    }
}
