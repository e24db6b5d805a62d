/*
 * Declares a cache of metadata per EndpointPath. UpdatePathAsync takes a path and its
 * MetaDataLabel entries and completes with an int. The getters read labels and values, optionally
 * narrowed to given databases and labels of interest.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using RENDALOR.Toolbox.Server.Declarations.Data;
using RENDALOR.Toolbox.Server.Declarations.Sources;
using Toolbox.General.EndpointTree.Statistic;
using Toolbox.General.Substance.QA;

namespace RENDALOR.Toolbox.Server.Declarations.Repositories
{
    public interface IPredefinedEndpointTreeCache
    {
        Task<int> UpdatePathAsync(EndpointPath epath, IEnumerable<MetaDataLabel> metanames);
        IReadOnlyList<string> GetMetaDataLabels(EndpointPath epath);
        IReadOnlyList<MetaDataLabel> GetAvailableMetaDataLabels(EndpointPath epath, IEnumerable<Source> databases);
        MetaDataCollection GetAvailableMetaDataValues(EndpointPath epath, IEnumerable<Source> databases, IEnumerable<MetaDataLabel> metadataOfInterest);
        /// <summary>
        /// Differs from GetAvailableMetaDataValues by also taking an already defined
        /// MetaDataCollection.
        /// </summary>
        MetaDataCollection GetMetaDataValues(EndpointPath epath, IEnumerable<Source> databases, MetaDataCollection definedMetadata, IEnumerable<MetaDataLabel> metadataOfInterest);
    }
}
