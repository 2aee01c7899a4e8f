namespace ZenviNia.Structure
{
    /// <summary>
    /// 6 x 6 spring stiffness matrix (X, Y, Z, XX, YY, ZZ).
    /// </summary>
    public class StructSpringMatrix
    {
        internal double[,] mValues = new double[6, 6];
        public double this[int i, int j] { get { return mValues[i, j]; } set { mValues[i, j] = value; } }
    }
}
