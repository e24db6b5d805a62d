using System;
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
    /// The CAS-SMILES relation of a substance with the sources that assigned it.
    /// </summary>
    [DataContract]
    public class CasSmilesRelationInfo
    {
        public CasSmilesRelationInfo(Guid substanceId, RelationQuality quality, System.Collections.Generic.IReadOnlyList<SourceAssignedInfo> sources)
        {
            SubstanceId = substanceId;
            Quality = quality;
            Sources = sources;
        }

        [DataMember]
        public Guid SubstanceId { get; private set; }

        [DataMember]
        public RelationQuality Quality { get; private set; }

        [DataMember]
        public System.Collections.Generic.IReadOnlyList<SourceAssignedInfo> Sources { get; private set; }
    }

    /// <summary>
    /// A source and the CAS-SMILES relation quality it assigns.
    /// </summary>
    [DataContract]
    public class SourceAssignedInfo
    {
        public SourceAssignedInfo(string source, RelationQuality quality)
        {
            Source = source;
            Quality = quality;
        }

        [DataMember]
        public string Source { get; private set; }

        [DataMember]
        public RelationQuality Quality { get; private set; }
    }
}
