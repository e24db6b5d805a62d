using System;
using System.Collections.Generic;
using System.Linq;

namespace Toolbox.Docking.Api.Data
{
    /// <summary>
    /// Assorted mixture of additional data potentially more complex formed strings, or maybe some additional
    /// numerical data that would not be usable as output values per se as, for example, ID of some database record
    /// with potentially more complex information is. Basically is can be though of as a general storage for
    /// 0-dimensional more complex data. TbMetadata can be attached to results of any Toolbox transformator.
    /// </summary>
    [Serializable]
    public sealed class TbMetadata
    {
        /// <summary>
        /// Constructor takes dictionaries supporting more complex value instances to be passed.
        /// </summary>
        /// <param name="stringMetadata">Maybe a dictionary of values for string keys.</param>
        /// <param name="valueMetadata">Maybe a dictionary of compound quantitative values for string keys.</param>
        public TbMetadata(IReadOnlyDictionary<string, string> stringMetadata, IReadOnlyDictionary<string, TbData> valueMetadata)
        {
            // Both dictionaries are copied, so later edits to the caller's dictionaries do not
            // show here; the TbData values themselves are shared references. A null argument stays
            // null rather than becoming an empty dictionary. The copies use the default string
            // comparer, so lookups are case-sensitive whatever comparer the source used.
            this.ValueMetadata = valueMetadata?.ToDictionary(kv => kv.Key, kv => kv.Value);
            this.StringMetadata = stringMetadata?.ToDictionary(kv => kv.Key, kv => kv.Value);
        }

        /// <summary>
        /// Maybe a dictionary of values for string keys.
        /// </summary>
        public IReadOnlyDictionary<string, string> StringMetadata { get; }

        /// <summary>
        /// Maybe a dictionary of compound quantitative values for string keys.
        /// </summary>
        public IReadOnlyDictionary<string, TbData> ValueMetadata { get; }
    }
}
