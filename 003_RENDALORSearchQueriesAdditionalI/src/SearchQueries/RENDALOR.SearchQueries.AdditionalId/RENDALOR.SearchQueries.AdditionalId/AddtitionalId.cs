/*
 * Describes a search by additional identifiers: a definition holds a label, a numerical flag fixed
 * at construction and a list of ID strings, and the query wraps one definition. The query counts
 * as defined only when that definition is complete.
 */
using RENDALOR.SearchQuery;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace RENDALOR.SearchQueries.AdditionalId
{
    [DataContract]
    public class AddtitionalIdSearchDefinition
    {
        [DataMember]
        private string _label;

        [DataMember]
        private bool _isNumerical;

        [DataMember]
        private List<string> _ids = new List<string>();

        /// <summary>
        /// The numerical flag has no setter, so it stays as given here.
        /// </summary>
        public AddtitionalIdSearchDefinition(bool isNumerical)
        {
            _isNumerical = isNumerical;
        }

        public bool IsNumerical => _isNumerical;

        public string Label
        {
            get => _label;
            set => _label = value;
        }

        public ICollection<string> IDs
        {
            get => _ids;
            // Copies the given items into the existing list instead of replacing it.
            set
            {
                _ids.Clear();
                _ids.AddRange(value);
            }
        }
    }

    [DataContract]
    public class SearchQueryAdditionalId : AbstractQuery
    {
        [DataMember]
        public AddtitionalIdSearchDefinition SearchDefinition { get; set; }

        public SearchQueryAdditionalId() : base("Additional id")
        {
        }

        /// <summary>
        /// A null definition stops the check before Label or IDs are read; a label "X" with no IDs
        /// gives false.
        /// </summary>
        public override bool IsDefined()
        {
            return SearchDefinition != null && !string.IsNullOrEmpty(SearchDefinition.Label) && SearchDefinition.IDs.Any();
        }
    }
}
