using System.Collections.Generic;

namespace RENDALOR.Toolbox.Server.Declarations.Results.Profiling
{
    /// <summary>
    /// This interface must be implemented by any profiling operation results used in Toolbox,
    /// returning all computed profiles
    /// </summary>
    public interface IProfilingResult
    {
        /// <summary>
        /// Gets the profiles.
        /// </summary>
        /// <value>
        /// The profiles.
        /// </value>
        IEnumerable<string> Profiles { get; }
    }
}
