using System.Threading;
using Toolbox.Declarations;
using Toolbox.General.EndpointTree;
using Toolbox.General.Objects;

namespace Toolbox.General.Server
{
    /// <summary>
    /// Interface that represents services which can be provided to clients of toolboxServer
    /// </summary>
    public interface IToolboxClientSerever: IToolboxServer
    {
        /// <summary>
        /// Displays target profile.
        /// </summary>
        /// <param name="chemical"><see cref="IChem"/> that represents the source structure in the Toolbox ecosystem</param>
        /// <param name="categoryName">Display category with the name</param>
        /// <param name="profilerName">Profiler in which the category should be found</param>
        /// <param name="metabolism">Metabolism scheme which should be used for finding category</param>
        /// <param name="token">Cancellation token for the tasl</param>
        void DisplayProfile(IChem chemical, string categoryName, IProfilerToolboxObjectInfo profilerName, IMetabolismToolboxObjectInfo metabolism, CancellationToken token);

        /// <summary>
        /// Request editing of the target endpoint of toolboxServer
        /// </summary>
        /// <param name="targetEndpoint">Target endpooing, which is to be edited</param>
        /// <param name="token">Cancellation token for the tasl</param>
        /// <returns>
        /// <see langword="true">The target endpoint is modified</see>
        /// <see langword="false">The target endpoint isn't modified</see>
        /// </returns>
        bool EditTargetEndpoing(ref IDesignation targetEndpoint, CancellationToken token);
        
        /// <summary>
        /// Request for calculating task
        /// </summary>
        /// <param name="chemical">Chemical structure given as source of the calculation</param>
        /// <param name="targetEndpoint">Endpoint to be calculated</param>
        /// <param name="token">Cancellation token for the tasl</param>
        /// <returns>Instance of <see cref="IDataPoint"/> which contains required data for endpoint and chemical</returns>
        IDataPoint RequestCalculation(IChem chemical, IDesignation targetEndpoint, CancellationToken token);
    }
}
