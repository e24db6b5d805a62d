using System.Runtime.Serialization;

namespace RENDALOR.Toolbox.CS.Declarations.QA
{
    /// <summary>
    /// Quality of the relation between the CAS number and the structure of a substance.
    /// </summary>
    [DataContract]
    public enum RelationQuality
    {
        [EnumMember]
        Unknown = 0,
        [EnumMember]
        Low = 1,
        [EnumMember]
        Moderate = 2,
        [EnumMember]
        High = 3
    }

    /// <summary>
    /// The CAS-SMILES relation of a substance, with the sources behind it.
    /// </summary>
    [DataContract]
    public class CasSmilesRelationInfo
    {
    }

    /// <summary>
    /// A source and the CAS-SMILES relation it assigns.
    /// </summary>
    [DataContract]
    public class SourceAssignedInfo
    {
    }
}
