using System;

namespace RENDALOR.Toolbox.Server.Declarations.Substance
{
    /// <summary>
    /// Enum for allowed name searches
    /// </summary>
    public enum NameSearchType
    {
        /// <summary>
        /// Values start at 1, so default(NameSearchType) matches no defined member.
        /// </summary>
        Exact = 1,
        StartWith = 2,
        Containing = 3,
        EndsWith = 4
    }
}
