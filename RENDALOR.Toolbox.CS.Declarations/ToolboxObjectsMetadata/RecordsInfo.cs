using System.Runtime.Serialization;

namespace RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata
{
    /// <summary>
    /// Counts of the substances of a database.
    /// </summary>
    [DataContract]
    public class RecordsInfo
    {
        public RecordsInfo(int records, int recordsInTwo2, int tautomerRecords)
        {
            Records = records;
            RecordsInTwo2 = recordsInTwo2;
            TautomerRecords = tautomerRecords;
        }

        [DataMember]
        public int Records { get; private set; }

        /// <summary>
        /// Substances with a 2D structure.
        /// </summary>
        [DataMember]
        public int RecordsInTwo2 { get; private set; }

        [DataMember]
        public int TautomerRecords { get; private set; }
    }
}
