using System.Collections.Generic;
using System.Reflection;

namespace ZenviNia.SectionCatalogue
{
    public partial class StructCatalogueCollection
    {
        /// <summary>
        /// One region per SPACE GASS section library carried as a resource of this assembly
        /// ("LIBRARY_SECTION_{region}.sls"), keyed and titled by the region.
        /// </summary>
        private void fillCatalogueCollection()
        {
            mRegions = new SortedDictionary<string, StructRegCollection>();
            Assembly assembly = typeof(StructCatalogueCollection).Assembly;
            const string prefix = "library_section_", suffix = ".sls";
            foreach (string n in assembly.GetManifestResourceNames())
            {
                string lower = n.ToLower();
                int i = lower.LastIndexOf(prefix);
                if (i < 0 || !lower.EndsWith(suffix))
                    continue;
                string region = n.Substring(i + prefix.Length, n.Length - i - prefix.Length - suffix.Length);
                mRegions[region] = new StructRegCollection(region);
            }
        }
    }
}
