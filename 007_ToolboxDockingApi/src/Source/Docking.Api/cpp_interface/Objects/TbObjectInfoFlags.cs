using System;

namespace Toolbox.Docking.Api.Objects
{
    /// <summary>
    /// Gui Flags are used to describe capabilities in implemented C++/JAVA code.
    /// </summary>
    // ReSharper disable once InconsistentNaming
    [Serializable]
    [Flags]
    public enum TbObjectInfoFlags
    {

        /// <summary>
        /// Empty, result is empty.
        /// </summary>
        Empty = 0,

        /// <summary>
        /// Flags for UI - Has options.
        /// </summary>
        HasOptions = 1,

        /// <summary>
        /// Flags for UI - Has domain.
        /// </summary>
        HasDomain = 2,
    }
}
