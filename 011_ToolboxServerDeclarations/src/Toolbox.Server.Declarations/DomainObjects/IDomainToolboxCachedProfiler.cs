using RENDALOR.Toolbox.Server.Declarations.DomainObjects.ProfileCache;

namespace RENDALOR.Toolbox.Server.Declarations.DomainObjects
{
    /// <summary>
    /// Slight enhancement of IDomainToolboxProfiler: Profiles can be cached
    /// </summary>
    public interface IDomainToolboxCachedProfiler : IDomainToolboxProfiler
    {
        /// <summary>
        /// Categories under which this profiler's cached profiles are described.
        /// </summary>
        ProfileCategories ProfileInfo { get; }
    }
}
