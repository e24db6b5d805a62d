using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.Toolbox.Interfaces.Control;
using System.Collections.Concurrent;

namespace RENDALOR.Toolbox.Server.Declarations.DomainObjects
{
    /// <summary>
    /// Ancestor of all server based baskets.
    /// </summary>
    public interface IDomainBasket : IWorkBasket
    {
        /// <summary>
        /// Both task and basket expose a ResultsCache, so caching code must pick the level it
        /// means.
        /// </summary>
        IDomainTask DomainTask { get; }

        /// <summary>
        /// results are stored here via this property (calculation caching)
        /// </summary>
        ConcurrentDictionary<string, object> ResultsCache { get; }

    }
}
