/*
 * Describes a QSAR model for the client: the id part plus its qualitative scale or unit, what the
 * user may do with it, whether its calculations are slow, and agreement text. Everything is fixed
 * by the constructor except Position, which has a public setter and stays null until assigned.
 */
using System.Runtime.Serialization;
using RENDALOR.UoM.Interfaces;
using Toolbox.General.EndpointTree;
using Toolbox.General.Objects;

namespace RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata
{
    /// <summary>
    /// Information about a QSAR model: its place in the endpoint tree, unit or scale and what can be done with it.
    /// </summary>
    [DataContract]
    public class QsarToolboxObjectInfo : ToolboxObjectInfo, IQsarToolboxObjectInfo
    {
        /// <summary>
        /// All arguments are stored as given, with no null checks; id goes to the base, which
        /// copies its caption, guid and version.
        /// </summary>
        public QsarToolboxObjectInfo(IToolboxObjectId id, IQualitativeFamily scale, IUnitInfo unit, bool canBeEdited, bool canBeExported,
            bool slowCalculations, string agreementInfo) : base(id)
        {
            Scale = scale;
            Unit = unit;
            CanBeEdited = canBeEdited;
            CanBeExported = canBeExported;
            SlowCalculations = slowCalculations;
            AgreementInfo = agreementInfo;
        }

        /// <summary>
        /// The model's place in the endpoint tree. It is not a constructor argument, so callers
        /// must assign it.
        /// </summary>
        [DataMember]
        public Designation Position { get; set; }

        [DataMember]
        public IUnitInfo Unit { get; private set; }

        [DataMember]
        public IQualitativeFamily Scale { get; private set; }

        [DataMember]
        public bool CanBeEdited { get; private set; }

        [DataMember]
        public bool CanBeExported { get; private set; }

        [DataMember]
        public bool SlowCalculations { get; private set; }

        [DataMember]
        public string AgreementInfo { get; private set; }
    }
}
