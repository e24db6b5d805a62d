using System.Runtime.Serialization;
using RENDALOR.Toolbox.CS.Declarations.Results;

namespace RENDALOR.Toolbox.Server.Declarations.Results.ResultObjects.CompositionInfoResults
{
    /// <summary>
    /// The number of constituents, additives and impurities in the composition of a substance.
    /// </summary>
    [DataContract]
    public class CompositionInfoResult : ToolboxResult
    {
        public CompositionInfoResult(ushort constituents, ushort additives, ushort impurities)
        {
            Constituents = constituents;
            Additives = additives;
            Impurities = impurities;
        }

        [DataMember]
        public ushort Constituents { get; private set; }

        [DataMember]
        public ushort Additives { get; private set; }

        [DataMember]
        public ushort Impurities { get; private set; }
    }

    /// <summary>
    /// Stands in the composition cell of a chemical that is not a multi-constituent substance.
    /// </summary>
    [DataContract]
    public class CompositionInfoResultNoComposition : ToolboxResult
    {
        public static readonly CompositionInfoResultNoComposition StaticNoComposition = new CompositionInfoResultNoComposition();

        private CompositionInfoResultNoComposition()
        {
        }
    }
}
