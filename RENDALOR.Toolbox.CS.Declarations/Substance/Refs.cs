using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Toolbox.General;
using Toolbox.General.Chemical;
using Toolbox.General.ExtraAction;
using Toolbox.General.Helper;

namespace RENDALOR.Toolbox.CS.Declarations.Substance
{
    /// <summary>
    /// A chemical of a list: its type and id.
    /// </summary>
    [DataContract]
    public class ChemicalRef
    {
        public ChemicalRef(SubstanceType substanceType, Guid id)
        {
            SubstanceType = substanceType;
            Id = id;
        }

        [DataMember]
        public SubstanceType SubstanceType { get; private set; }

        [DataMember]
        public Guid Id { get; private set; }
    }

    /// <summary>
    /// A help bit (hint about a list) with the helper that produced it.
    /// </summary>
    [DataContract]
    public class HelpBitRef
    {
        public HelpBitRef(Guid producer, HelpBitType type, bool ignored, string message, List<ExtraActionInfo> actions,
            Guid markByWsCalculatorGuid, bool highlightSameSmilesAsTarget)
        {
            Producer = producer;
            Type = type;
            Ignored = ignored;
            Message = message;
            Actions = actions;
            MarkByWsCalculatorGuid = markByWsCalculatorGuid;
            HighlightSameSmilesAsTarget = highlightSameSmilesAsTarget;
        }

        [DataMember]
        public Guid Producer { get; private set; }

        [DataMember]
        public HelpBitType Type { get; private set; }

        [DataMember]
        public bool Ignored { get; private set; }

        [DataMember]
        public string Message { get; private set; }

        [DataMember]
        public List<ExtraActionInfo> Actions { get; private set; }

        [DataMember]
        public Guid MarkByWsCalculatorGuid { get; private set; }

        [DataMember]
        public bool HighlightSameSmilesAsTarget { get; private set; }
    }

    /// <summary>
    /// Counts of a chemical list: chemicals, those with values, values and predictions, and the same for the target endpoint.
    /// </summary>
    [DataContract]
    public class ChemicalListStatistics
    {
        public ChemicalListStatistics(int chemicals, int chemicalsWithValue, int values, int targetChemicalsWithValue,
            int targetValues, int predictions)
        {
            Chemicals = chemicals;
            ChemicalsWithValue = chemicalsWithValue;
            Values = values;
            TargetChemicalsWithValue = targetChemicalsWithValue;
            TargetValues = targetValues;
            Predictions = predictions;
        }

        /// <summary>
        /// A copy of <paramref name="other"/>; all counts zero when it is null.
        /// </summary>
        public ChemicalListStatistics(ChemicalListStatistics other)
        {
            if (other == null)
                return;
            Chemicals = other.Chemicals;
            ChemicalsWithValue = other.ChemicalsWithValue;
            Values = other.Values;
            TargetChemicalsWithValue = other.TargetChemicalsWithValue;
            TargetValues = other.TargetValues;
            Predictions = other.Predictions;
        }

        [DataMember]
        public int Chemicals { get; private set; }

        [DataMember]
        public int ChemicalsWithValue { get; private set; }

        /// <summary>
        /// Values that are not predictions.
        /// </summary>
        [DataMember]
        public int Values { get; private set; }

        [DataMember]
        public int TargetChemicalsWithValue { get; private set; }

        /// <summary>
        /// Values of the target endpoint that are not predictions.
        /// </summary>
        [DataMember]
        public int TargetValues { get; private set; }

        [DataMember]
        public int Predictions { get; private set; }
    }

    /// <summary>
    /// Transport form of a document with its chemical lists.
    /// </summary>
    [DataContract]
    public class DocumentRef
    {
        public DocumentRef(string caption, int id, StereoMode stereoMode)
        {
            Caption = caption;
            Id = id;
            StereoMode = stereoMode;
        }

        [DataMember]
        public string Caption { get; private set; }

        [DataMember]
        public int Id { get; private set; }

        [DataMember]
        public StereoMode StereoMode { get; private set; }

        [DataMember]
        public List<ChemicalListRef> ChildLists { get; private set; } = new List<ChemicalListRef>();
    }
}
