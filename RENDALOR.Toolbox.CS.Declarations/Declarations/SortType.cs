using System.Runtime.Serialization;

namespace RENDALOR.Toolbox.CS.Declarations.Declarations
{
    /// <summary>
    /// Order of a sort.
    /// </summary>
    [DataContract]
    public enum SortType
    {
        [EnumMember]
        Ascending,
        [EnumMember]
        Descending
    }
}
