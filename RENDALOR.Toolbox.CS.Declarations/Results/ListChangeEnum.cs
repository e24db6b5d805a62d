using System;
using System.Runtime.Serialization;

namespace RENDALOR.Toolbox.CS.Declarations.Results
{
    /// <summary>
    /// The parts of a chemical list a transport or a change covers.
    /// </summary>
    [Flags]
    [DataContract]
    public enum ListChangeEnum
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        Chemicals = 1,
        [EnumMember]
        SubLists = 2,
        [EnumMember]
        TargetChemical = 4,
        [EnumMember]
        TargetEndpoint = 8,
        [EnumMember]
        TreeNodes = 16,
        [EnumMember]
        HiddenNodes = 32,
        [EnumMember]
        HelpBits = 64,
        [EnumMember]
        Statistics = 128,
        [EnumMember]
        Caption = 256,
        [EnumMember]
        All = 511,

        /// <summary>
        /// All but the help bits, which are sent only once the list helpers have checked the list.
        /// </summary>
        [EnumMember]
        ChangeAll = All & ~HelpBits
    }

    /// <summary>
    /// What happened to a toolbox object.
    /// </summary>
    [DataContract]
    public enum ObjectChangeType
    {
        [EnumMember]
        Added,
        [EnumMember]
        Updated,
        [EnumMember]
        Deleted
    }
}
