/*
 * Exposes a sorted dictionary of region collections, filled on first access by calling
 * fillCatalogueCollection, plus their titles as a list.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZenviNia.SectionCatalogue
{
    public partial class StructCatalogueCollection
    {
        /// <summary>
        /// Stays null until the first read triggers the fill.
        /// </summary>
        private SortedDictionary<string, StructRegCollection> mRegions = null;
        internal void Initialize()
        {
        }
        internal SortedDictionary<string, StructRegCollection> Regions { get { if (mRegions == null) fillCatalogueCollection(); return mRegions; } }
        /// <summary>
        /// Titles follow the dictionary's key order.
        /// </summary>
        public List<string> getRegionTitles() { if (mRegions == null) fillCatalogueCollection(); return mRegions.Values.Select(x => x.Title).ToList(); }
    }
}
