namespace ZenviNia.SectionCatalogue
{
    /// <summary> The section catalogue of one region: its title. </summary>
    public class StructRegCollection
    {
        internal string Title;
        internal StructRegCollection(string title)
        {
            Title = title;
        }
    }
}
