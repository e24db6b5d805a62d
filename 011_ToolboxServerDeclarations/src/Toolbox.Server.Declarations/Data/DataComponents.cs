namespace RENDALOR.Toolbox.Server.Declarations.Data
{
    using System;

    /// <summary>
    ///     Flag enumeration defines partial types of data structures for data queries results
    /// </summary>
    [Flags]
    public enum DataComponents
    {
        /// <summary>
        ///     prefedined path section
        /// </summary>
        PredefinedPath = 1, // 0x00000001
        /// <summary>
        ///     data point section
        /// </summary>
        DataPoint = 4, // 0x00000004
        /// <summary>
        ///     numerical metadata
        /// </summary>
        NumericalMetadata = 8, // 0x00000008
        /// <summary>
        ///     textual metadata
        /// </summary>
        TextualMetadata = 16, // 0x00000010
        /// <summary>
        ///     all values
        /// </summary>
        All = 29, // 0x0000001D
    }
}
