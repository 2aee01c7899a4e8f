namespace ZenviNia.Structure.SpaceGass.Library
{
    /// <summary> Strength set of a shape: type text, yield, web yield and ultimate strengths. </summary>
    public class Strength
    {
        public string Type { get; set; }
        public double Fy { get; set; }
        public double Fyw { get; set; }
        public double Fu { get; set; }
    }
}
