/*
 * Groups labelled text and numerical metadata value lists, copying both input sequences into
 * private lists that are exposed read-only.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Toolbox.General.EndpointTree.Statistic
{
    [Serializable]
    public class MetaDataCollection
    {
        private List<MetaDataTextValues> _text;
        private List<MetaDataNumericalValues> _numerical;
        
        public IReadOnlyList<MetaDataTextValues> Text => _text;
        public IReadOnlyList<MetaDataNumericalValues> Numerical => _numerical;

        /// <summary>
        /// Initializes a new instance of MetaDataCollection.
        /// </summary>
        public MetaDataCollection(IEnumerable<MetaDataTextValues> textValue, IEnumerable<MetaDataNumericalValues> numericalValue)
        {
            _text = textValue.ToList();
            _numerical = numericalValue.ToList();
        }

        /// <summary>
        /// Returns the values of the first text group whose Label matches exactly (ordinal,
        /// case-sensitive); later groups with the same label are never reached, and a missing label
        /// yields an empty sequence rather than null.
        /// </summary>
        public IEnumerable<string> GetTextValues(string label)
        {
            var textContainer = _text.FirstOrDefault(x => x.Label == label);
            if (textContainer != null)
            {
                return textContainer.Values;
            }

            return Enumerable.Empty<string>();
        }
    }
}
