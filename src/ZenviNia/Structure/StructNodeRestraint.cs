namespace ZenviNia.Structure
{
    /// <summary>
    /// Node restraint: true marks a fixed direction (X, Y, Z translation, XX, YY, ZZ rotation).
    /// </summary>
    public class StructNodeRestraint
    {
        public bool X, Y, Z, XX, YY, ZZ;
        public StructNodeRestraint() { }
        public StructNodeRestraint(bool x, bool y, bool z, bool xx, bool yy, bool zz)
        {
            X = x; Y = y; Z = z; XX = xx; YY = yy; ZZ = zz;
        }
        public StructNodeRestraint Duplicate() { return new StructNodeRestraint(X, Y, Z, XX, YY, ZZ); }
        /// <summary>
        /// Six letters as in a SPACE GASS restraint code, F fixed and R free, X to ZZ.
        /// </summary>
        public override string ToString()
        {
            return string.Concat(X ? "F" : "R", Y ? "F" : "R", Z ? "F" : "R", XX ? "F" : "R", YY ? "F" : "R", ZZ ? "F" : "R");
        }
    }
}
