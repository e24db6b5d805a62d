using System.Runtime.Serialization;

namespace RENDALOR.SearchQuery
{
    /// <summary>
    /// A search query with a caption; a query searches only once it is defined.
    /// </summary>
    [DataContract]
    public abstract class AbstractQuery
    {
        protected AbstractQuery(string caption)
        {
            Caption = caption;
        }

        /// <summary>
        /// The name of the query shown to the user.
        /// </summary>
        [DataMember]
        public string Caption { get; private set; }

        /// <summary>
        /// True when the query holds all it needs to search.
        /// </summary>
        public abstract bool IsDefined();
    }
}
