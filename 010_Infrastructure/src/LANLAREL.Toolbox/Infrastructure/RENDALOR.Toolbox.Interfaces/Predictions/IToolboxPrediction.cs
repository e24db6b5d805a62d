/*
 * Shared record for every prediction: when and how it was made, the domain and its result, the
 * endpoint and descriptors, the target and the chemicals used, their descriptor data, the source
 * endpoint data for each structure, and an optional confidence level.
 */
using System;
using System.Collections.Generic;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.Toolbox.Interfaces.DataContainers;
using RENDALOR.Toolbox.Interfaces.ToolboxObjects.Domains;
using Toolbox.Docking.Api.Objects;
using Toolbox.General.Data;
using Toolbox.General.Predictions;
using Toolbox.General.Reporting;
using Toolbox.General.UserData;

namespace RENDALOR.Toolbox.Interfaces.Predictions
{
    // Basis prediction information known for all prediction problems
    public interface IToolboxPrediction : IToolboxPredictionData
    {
        DateTime TimeStamp { get; }
        ToolboxPredictionWorkflow Workflow { get; }
        IToolboxDomain Domain { get;  }
        TbDomainStatus DomainResult { get; }
        ToolboxPredictionApproach PredictionApproach { get; }
        IDataDescriptor EndpointDescriptor { get; }
        IReadOnlyList<IDataDescriptor> Descriptors { get; }
        IStructure TargetChemical { get; }
        IReadOnlyList<IStructure> PredictionChemicals { get; }
        IDescriptorsDataContainer TargetChemicalData { get; }
        IDescriptorsDataContainer PredictionChemicalsData { get; }
        /// <summary>
        /// Keyed by structure; each entry holds that structure's data points, each of which carries
        /// an id.
        /// </summary>
        IReadOnlyDictionary<IStructure, IReadOnlyList<IDataWithId>> SourceEndpointData { get; }
        double? ConfidenceLevel { get; }
        /// <summary>
        /// UserDataTB4 is the only member of this interface with a setter; every other member is
        /// read-only.
        /// </summary>
        PredictionUserDataTB4 UserDataTB4 { get; set; }
        /// <summary>
        /// Returns the information items that belong to this kind of prediction.
        /// </summary>
        IEnumerable<IInformationItem> GetSpecificInfoItems();
    }
}
