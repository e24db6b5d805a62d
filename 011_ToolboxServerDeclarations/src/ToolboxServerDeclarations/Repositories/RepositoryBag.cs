using System.Collections.Generic;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using Toolbox.Declarations;
using Toolbox.General.Objects;
using RENDALOR.Toolbox.Server.Declarations.ChemList;
using RENDALOR.Toolbox.Server.Declarations.Results.ResultObjects;
using RENDALOR.Toolbox.Server.Declarations.Results;
using RENDALOR.OptionsDefinitions;

namespace RENDALOR.Toolbox.Server.Declarations.Repositories
{
    /// <summary>
    /// Data structure for summarizing PROF results
    /// the format depends on selected export type
    /// </summary>
    public class SubstanceProfiles
    {
        public string SubstanceID { get; set; }             // SEQ SUBSTID
        /// <summary>
        /// Holds the profile results for one substance, formatted for the selected export type. The
        /// list is read-only to consumers, but the setter can replace it.
        /// </summary>
        public IReadOnlyList<string> ProfileResult { get; set; }
    }
}
