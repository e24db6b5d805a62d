using System.Collections.Generic;
using Toolbox.Docking.Api.Control;

namespace Toolbox.Docking.Api.Objects
{
    /// <summary>
    /// Tunable calculator can provide client module to tune its options during workflow execution.
    /// </summary>
    public interface ITbObjectFactoryTunable : ITbObjectFactory
    {
        string ClientOptionsModule { get; }

        /// <summary>
        /// Defaults take the work task, so they may vary per task.
        /// </summary>
        string GetDefaultOptions(ITbWorkTask task);

        IReadOnlyList<string> FormatOptions(string options);
    }
}
