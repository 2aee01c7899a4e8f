namespace ZenviNia.Structure.Elements
{
    /// <summary>
    /// End release of an element: true marks a released direction (x, y, z translation, xx, yy, zz
    /// rotation).
    /// </summary>
    public class StructElementRelease
    {
        public bool x, y, z, xx, yy, zz;
        public StructElementRelease() { }
        public StructElementRelease(bool x, bool y, bool z, bool xx, bool yy, bool zz)
        {
            this.x = x; this.y = y; this.z = z; this.xx = xx; this.yy = yy; this.zz = zz;
        }
        public StructElementRelease Duplicate() { return new StructElementRelease(x, y, z, xx, yy, zz); }
        /// <summary>
        /// Six letters, R released and F fixed, in the order x, y, z, xx, yy, zz.
        /// </summary>
        public override string ToString()
        {
            return string.Concat(x ? "R" : "F", y ? "R" : "F", z ? "R" : "F", xx ? "R" : "F", yy ? "R" : "F", zz ? "R" : "F");
        }
    }
}
