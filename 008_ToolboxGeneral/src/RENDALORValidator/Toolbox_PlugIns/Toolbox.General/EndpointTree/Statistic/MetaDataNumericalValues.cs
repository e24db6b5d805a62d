/*
 * Associates a label with a growable list of measured-value descriptions. The label-only
 * constructor starts empty for later AddValue calls, while the other copies the given sequence;
 * Values returns the live list as a read-only view, so later additions show through it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Toolbox.General.EndpointTree.Statistic
{
    [Serializable]
    public class MetaDataNumericalValues : MetaDataLabel
    {
        private List<MetaDataMeasuredDataDescription> _values;

        public IReadOnlyList<MetaDataMeasuredDataDescription> Values
        {
            get => _values;
        }

        /// <summary>
        /// Initializes a new instance of MetaDataNumericalValues.
        /// </summary>
        public MetaDataNumericalValues(string label) : base(label)
        {
            _values = new List<MetaDataMeasuredDataDescription>();
        }

        public void AddValue(MetaDataMeasuredDataDescription value)
        {
            _values.Add(value);
        }

        public MetaDataNumericalValues(string label, IEnumerable<MetaDataMeasuredDataDescription> values) : base(label)
        {
            _values = values.ToList();
        }
    }
}
