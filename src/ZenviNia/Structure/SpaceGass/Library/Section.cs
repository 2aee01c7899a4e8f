using System.Collections.Generic;

namespace ZenviNia.Structure.SpaceGass.Library
{
    /// <summary> Library section: name, properties in library units (mm), shapes, and the library it came from. </summary>
    public class Section
    {
        public string Name { get; set; }
        public string Library { get; set; }
        public SectionProperties SectionProperties { get; set; }
        public List<Shape> Shapes { get; set; } = new List<Shape>();
    }
}
