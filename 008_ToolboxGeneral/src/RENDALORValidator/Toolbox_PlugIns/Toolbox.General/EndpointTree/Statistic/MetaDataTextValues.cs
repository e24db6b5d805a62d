/*
 * A label with a list of strings, either copied from a given sequence or started empty and filled
 * by AddValue; Values exposes that same list read-only, so additions show through it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Toolbox.General.EndpointTree.Statistic
{
    [Serializable]
    public class MetaDataTextValues : MetaDataLabel
    {
        private List<string> _values;

        public IReadOnlyList<string> Values
        {
            get => _values;
        }

        public void AddValue(string value)
        {
            _values.Add(value);
        }

        public MetaDataTextValues(string label, IEnumerable<string> values) : base(label)
        {
            _values = values.ToList();
        }

        /// <summary>
        /// Initializes a new instance of MetaDataTextValues.
        /// </summary>
        public MetaDataTextValues(string label) : base(label)
        {
            _values = new List<string>();
        }
    }
}
