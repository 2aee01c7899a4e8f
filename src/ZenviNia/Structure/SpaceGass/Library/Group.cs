/*
 * A named group of library sections; its section list starts empty.
 */
using System.Collections.Generic;

namespace ZenviNia.Structure.SpaceGass.Library
{
    public class Group
    {
        public string Name { get; set; }
        public List<Section> Sections { get; set; } = new List<Section>();
    }
}
