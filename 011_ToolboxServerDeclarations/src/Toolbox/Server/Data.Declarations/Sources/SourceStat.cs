using System.Collections.Generic;
using Toolbox.General.Objects;

namespace RENDALOR.Toolbox.Server.Declarations.Sources
{
    /// <summary>
    /// Record counts for one source, identified by Id.
    /// </summary>
    public class SourceStat
    {
        /// <summary>
        /// Source ID.
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Number of records in source
        /// </summary>
        public int Records { get; set; }
        /// <summary>
        /// Number of 2D optimized records 
        /// </summary>
        public int Records2D { get; set; }
        public int TautomerRecords { get; set; }
        /// <summary>
        /// Returns display pairs in fixed order: structures, 2D structures, tautomer records. Id is
        /// not included.
        /// </summary>
        public List<AboutTextPair> ToPairs()
        {
            var result = new List<AboutTextPair>();
            // Records is labelled "Structures" here.
            result.Add(new AboutTextPair("Structures", Records.ToString()));
            result.Add(new AboutTextPair("Structures 2D", Records2D.ToString()));
            result.Add(new AboutTextPair("TautomerRecords", TautomerRecords.ToString()));
            return result;
        }
    }
}
