using System;

namespace Toolbox.Docking.Api.Objects
{
    /// <summary>
    /// Tunable calculator can provide client module to tune its options during workflow execution.
    /// </summary>
    public interface ITbObjectTunable : ITbObject, IDisposable
    {
        /// <summary>
        /// Options are a plain string, matching GetCurrentOptions and DefaultOptions.
        /// </summary>
        void SetOptions(string newOptions);
    }

}
