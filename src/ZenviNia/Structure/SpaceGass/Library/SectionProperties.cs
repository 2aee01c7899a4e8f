namespace ZenviNia.Structure.SpaceGass.Library
{
    /// <summary> Library section properties: area, warping constant, principal second moments, centroid and principal angle. </summary>
    public class SectionProperties
    {
        public double A { get; set; }
        public double Iw { get; set; }
        public double Iyp { get; set; }
        public double Izp { get; set; }
        public double Cy { get; set; }
        public double Cz { get; set; }
        public double Alpha { get; set; }
    }
}
