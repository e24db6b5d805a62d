using System.Collections.Generic;
using Toolbox.Docking.Api.Objects;

namespace Toolbox.Docking.Api
{
    /// <summary>
    /// A toolbox .NET module mixing in object factory.
    /// </summary>
    public interface IToolboxAddin
    {
        /// <summary>
        /// A "procedure" called by the toolbox just after the module is loaded (after the module constructor).
        /// </summary>
        /// <returns>A list of available Toolbox object's factories.</returns>
        IEnumerable<ITbObjectFactory> GetToolboxObjectFactories();
    }
}
