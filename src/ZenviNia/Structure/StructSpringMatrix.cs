namespace ZenviNia.Structure
{
    /// <summary>
    /// 6 x 6 spring stiffness matrix (X, Y, Z, XX, YY, ZZ).
    /// </summary>
    public class StructSpringMatrix
    {
    }
}
