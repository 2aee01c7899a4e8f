using System.Collections.Generic;

namespace ZenviNia.Structure.SpaceGass.Library
{
    /// <summary> Section library as read from a SPACE GASS library file: its groups of sections. </summary>
    public class SectionLibrary
    {
        public List<Group> Groups { get; set; } = new List<Group>();
    }
}
