using System;

namespace Toolbox.Docking.Api.Objects.Qsar
{
    /// <summary>
    /// Bit values must be powers of two; the next free one is 2.
    /// </summary>
    [Serializable]
    [Flags]
    public enum QsarFlags
    {
        None = 0,

        /// <summary>
        /// If set, user is asked before calculation can start
        /// </summary>
        SlowCalculation = 1,
    }
}
