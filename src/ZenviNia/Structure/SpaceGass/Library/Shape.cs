using System.Collections.Generic;

namespace ZenviNia.Structure.SpaceGass.Library
{
    /// <summary> One shape of a library section: its type text, dimensions (mm), outline points, fabrication and strengths. </summary>
    public class Shape
    {
        public string ShapeType { get; set; }
        public double D { get; set; }
        public double Bt { get; set; }
        public double Bb { get; set; }
        public double Btw { get; set; }
        public double Tt { get; set; }
        public double Tb { get; set; }
        public double Tw { get; set; }
        public double Hf { get; set; }
        public double Rr { get; set; }
        public string Fabrication { get; set; }
        public List<ShapePoint> Points { get; set; } = new List<ShapePoint>();
        public List<Strength> Strengths { get; set; } = new List<Strength>();
    }
}
