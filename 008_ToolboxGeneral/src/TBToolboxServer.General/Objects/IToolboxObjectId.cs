using System;

namespace Toolbox.General.Objects
{
    /// <summary>
    /// Identifies a toolbox object (calculator, profiler, QSAR model, ...) by its guid, with a human readable caption and a version.
    /// </summary>
    public interface IToolboxObjectId
    {
        /// <summary>
        /// The guid.
        /// </summary>
        Guid Guid { get; }

        /// <summary>
        /// The human readable caption.
        /// </summary>
        string Caption { get; }

        /// <summary>
        /// The version.
        /// </summary>
        Version Version { get; }
    }
}
