using System.Collections.Generic;
using System.Linq;

namespace Toolbox.General.Helper
{
    public static partial class TaxonomyHelper
    {
        /// <summary>
        /// Returns the names that are Toolbox taxonomical ranking names, in the order they are given.
        /// </summary>
        public static IEnumerable<string> ExtractTaxonomy(IEnumerable<string> names)
        {
            // ToList runs IsTaxonomyRank once per name, so enumerating the result again does not
            // repeat the filter.
            return names.Where(IsTaxonomyRank).ToList();
        }
    }
}
