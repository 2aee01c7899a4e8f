/*
 * One outline point of a library shape, held as Y and Z.
 */
namespace ZenviNia.Structure.SpaceGass.Library
{
    public class ShapePoint
    {
        public double Y { get; set; }
        public double Z { get; set; }
    }
}
