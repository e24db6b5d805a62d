using System;
using System.Runtime.Serialization;

namespace RENDALOR.Toolbox.CS.Declarations.Session
{
    /// <summary>
    /// How a chemical is multiplied into a list of its own: by its composition or by its metabolites.
    /// </summary>
    [DataContract]
    public enum MultiplicationType
    {
        [EnumMember]
        NotDecompose,
        [EnumMember]
        CompositionDecomposition,
        [EnumMember]
        MdMetabolism,
        [EnumMember]
        ConvertedMdMetabolism,
        [EnumMember]
        Metabolite
    }

    /// <summary>
    /// The rule a list was multiplied from its parent chemical by.
    /// </summary>
    [DataContract]
    public class ListMultiplicationOptions
    {
        public ListMultiplicationOptions(MultiplicationType type, Guid metaboliserGuid = default(Guid))
        {
            Type = type;
            MetaboliserGuid = metaboliserGuid;
        }

        [DataMember]
        public MultiplicationType Type { get; private set; }

        /// <summary>
        /// The metaboliser for the metabolism types.
        /// </summary>
        [DataMember]
        public Guid MetaboliserGuid { get; private set; }
    }
}
