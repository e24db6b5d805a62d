using RENDALOR.Toolbox.CS.Declarations.Results;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using System.Collections.Generic;

namespace RENDALOR.Toolbox.Server.Declarations.Results.Profiling
{
    /// <summary>
    /// This interface should be impelemnted by any metabolism result used in Toolbox
    /// The clients might request the results in particular strucutres (Product structure)
    /// </summary>
    public interface IMetabolismResult
    {
        /// <summary>
        /// Gets the metabolites.
        /// </summary>
        /// <value>
        /// The metabolites.
        /// </value>
        IReadOnlyList<IStructure> Metabolites { get; }
        /// <summary>
        /// Gets the transport result.
        /// </summary>
        /// <returns></returns>
        ToolboxMetabolismResult GetTransportResult();
    }
}
