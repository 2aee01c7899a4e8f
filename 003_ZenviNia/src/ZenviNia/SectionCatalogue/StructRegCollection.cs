using ZenviNia.Structure.SpaceGass.Library;

namespace ZenviNia.SectionCatalogue
{
    /// <summary> The section catalogue of one region: its title and section library. </summary>
    public class StructRegCollection
    {
        internal string Title;
        internal SectionLibrary Library;
        internal StructRegCollection(string title, SectionLibrary library)
        {
            Title = title;
            Library = library;
        }
    }
}
