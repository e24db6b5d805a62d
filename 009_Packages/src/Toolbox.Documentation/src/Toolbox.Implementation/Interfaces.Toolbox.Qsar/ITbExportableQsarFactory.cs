using System.Collections.Generic;
using Toolbox.Docking.Api.Objects;

namespace RENDALOR.Toolbox.Qsars
{
    /// <summary>
    /// Allows QSAR factories to export data that supports making a QMRF.
    /// </summary>
    public interface ITbFactoryExportable : ITbObjectFactory
    {
        /// <summary>
        /// Gets a value indicating whether QMRF data can be exported.
        /// </summary>
        bool AllowExport { get; }

        /// <summary>
        /// The files that contain the training and test set used to generate this QSAR factory.
        /// </summary>
        IEnumerable<string> Files { get; }
    }
}
