namespace ZenviNia.Structure
{
    /// <summary>
    /// Node spring support stiffness per direction (X, Y, Z translation, XX, YY, ZZ rotation); zero
    /// means no spring.
    /// </summary>
    public class StructNodeSupport
    {
        public double X, Y, Z, XX, YY, ZZ;
        public StructNodeSupport() { }
        public StructNodeSupport(double x, double y, double z, double xx, double yy, double zz)
        {
            X = x; Y = y; Z = z; XX = xx; YY = yy; ZZ = zz;
        }
        public StructNodeSupport Duplicate() { return new StructNodeSupport(X, Y, Z, XX, YY, ZZ); }
    }
}
