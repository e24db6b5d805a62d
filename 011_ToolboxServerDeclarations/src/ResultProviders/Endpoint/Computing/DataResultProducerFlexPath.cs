using RENDALOR.Toolbox.Server.Declarations.ResultProviders.Endpoint;
using Toolbox.General.Data;
using Toolbox.General.EndpointTree.Endpoint;
using Toolbox.General.Metadata;

namespace RENDALOR.Toolbox.Server.Declarations.ResultProviders.Endpoint
{
    /// <summary>
    /// Endpoints that are created during runtime, usually in order to display or cache the
    /// availability of leaf nodes to sink endpoints.
    /// Note that the endpoints should never access the data it produces, but give it over to the
    /// sink or cache endpoints via the result state
    /// </summary>
    public abstract class DataResultProducerFlexPath : DataResultProducer, ITreeNodeFlexibleEndpoint
    {
        protected DataResultProducerFlexPath(ResultProvider parent) : base(parent)
        {
        }

        /// <summary>
        /// Each concrete flexible endpoint must supply its own metadata, because this class
        /// provides no default.
        /// </summary>
        public abstract IMetaData GetMetaData();

    }
}
