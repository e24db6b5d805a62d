using Toolbox.Declarations;
using Toolbox.General.EndpointTree;
using Toolbox.General.Objects;
using Toolbox.General.Substance.QA;

namespace Toolbox.General.Server
{
    /// <summary>
    /// Interface that represents structure which defines preferences of the client when working with toolboxServer
    /// </summary>
    public interface ICondition
    {
        /// <summary>
        /// Get preferred <see cref="StereoMode"/>
        /// </summary>
        StereoMode StereoMode { get; }

        /// <summary>
        /// Get preferred <see cref="IDesignation"/>
        /// </summary>
        Toolbox.General.EndpointTree.IDesignation TargetEndpoint { get; }
    }
}
