/*
 * Describes a database, or the inventory when IsInventory is set, for the client: the id part plus
 * record and data counts. The counts are not constructor arguments; they stay null until
 * SetRecordInfo and SetDataInfo are called, so readers must allow for null.
 */
using System;
using System.Runtime.Serialization;

namespace RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata
{
    /// <summary>
    /// Information about a database or the inventory: its records and data.
    /// </summary>
    [DataContract]
    public class DatabaseToolboxObjectInfo : ToolboxObjectInfo
    {
        public DatabaseToolboxObjectInfo(string caption, Guid guid, Version version) : base(caption, guid, version)
        {
        }

        [DataMember]
        public bool IsInventory { get; set; }

        [DataMember]
        public RecordsInfo RecordsInfo { get; private set; }

        [DataMember]
        public DataInfo DataInfo { get; private set; }

        /// <summary>
        /// Replaces the stored object as given, with no copy and no null check.
        /// </summary>
        public void SetRecordInfo(RecordsInfo recordsInfo)
        {
            RecordsInfo = recordsInfo;
        }

        public void SetDataInfo(DataInfo dataInfo)
        {
            DataInfo = dataInfo;
        }
    }
}
