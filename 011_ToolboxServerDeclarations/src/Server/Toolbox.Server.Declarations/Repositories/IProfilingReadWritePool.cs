/*
 * Declares reading and writing of profiling results for structures and ProfileCategories. It has
 * the same signatures as the matching IProfilingCacheRepository members but does not extend
 * IDisposable.
 */
using System.Collections.Generic;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.Toolbox.Server.Declarations.DomainObjects.ProfileCache;

namespace RENDALOR.Toolbox.Server.Declarations.Repositories
{
    public interface IProfilingReadWritePool
    {
        IReadOnlyDictionary<IStructure, IReadOnlyCollection<string>> GetResults(IEnumerable<IStructure> smiles, ProfileCategories profile);
        IReadOnlyList<string> GetResults(IStructure smilesId, ProfileCategories profile);
        void WriteResults(IStructure smilesId, ProfileCategories prof, IEnumerable<CategoryInfo> result);
    }

}
