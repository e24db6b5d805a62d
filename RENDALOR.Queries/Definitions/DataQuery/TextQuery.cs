using System.Collections.Generic;

namespace RENDALOR.Queries.Definitions.DataQuery
{
    /// <summary>
    /// How a text value of a query is compared with the stored one.
    /// </summary>
    public enum StringQualifierType
    {
        Equal,
    }

    /// <summary>
    /// One accepted value of a <see cref="TextQuery"/>.
    /// </summary>
    public class TextQueryItem
    {
        public TextQueryItem()
        {
        }

        public TextQueryItem(string label, StringQualifierType qualifier = StringQualifierType.Equal)
        {
            Label = label;
            Qualifier = qualifier;
        }

        public string Label { get; set; }

        public StringQualifierType Qualifier { get; set; }
    }

    /// <summary>
    /// A textual metadata of the queried data, with the values it may take (none: any value, the metadata is only loaded).
    /// </summary>
    public class TextQuery
    {
        private readonly List<TextQueryItem> _values = new List<TextQueryItem>();

        public TextQuery(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public IReadOnlyList<TextQueryItem> Values => _values;

        public void AddValue(TextQueryItem item)
        {
            _values.Add(item);
        }
    }

    /// <summary>
    /// A textual metadata of a found data point.
    /// </summary>
    public class TextData
    {
        public TextData(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public string Value { get; set; }
    }
}
