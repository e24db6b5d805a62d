using System;
using System.Collections.Generic;

namespace RENDALOR.Toolbox.Server.Declarations.Service
{
    /// <summary>
    /// Interface for metadataFormatting for DB queries
    /// </summary>
    public interface IMetaDataFormatter
    {
        /// <summary>
        /// Gets the meta data included.
        /// </summary>
        /// <value>
        /// The meta data included.
        /// </value>
        IReadOnlyCollection<string> MetaDataIncluded { get; }
        /// <summary>
        /// Gets the formatter.
        /// </summary>
        /// <param name="metadataLabel">The metadata label.</param>
        /// <returns></returns>
        Func<string, string> GetFormatter(string metadataLabel);
    }
}
