/*
 * Declares a disposable cache of profiling results per structure and ProfileCategories. It groups
 * substances by categories, finds unprofiled substances, reads results for structures or sources,
 * and writes or deletes results. The file also declares IRepositoriRegistrator for registering
 * repositories in a StructureMap container.
 */
using System.Collections.Generic;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.Toolbox.Server.Declarations.DomainObjects.ProfileCache;
using RENDALOR.Toolbox.Server.Declarations.Substance;
using RENDALOR.Toolbox.Server.Declarations.Substance.Quantitative;
using Toolbox.General.Substance.QA;

namespace RENDALOR.Toolbox.Server.Declarations.Repositories
{
    public interface IProfilingCacheRepository : System.IDisposable
    {
        /// <summary>
        /// The strict, combineWithAnd and invertResult flags are passed separately. The two
        /// overloads differ only in whether the scope is sources or structures.
        /// </summary>
        IEnumerable<RegisteredSubstance> GetGroup(IEnumerable<CategoryInfo> categories, ProfileCategories profile, IReadOnlyCollection<ISubstanceSource> sources, bool strict, bool combineWithAnd, bool invertResult);
        IEnumerable<RegisteredSubstance> GetGroup(IEnumerable<CategoryInfo> categories, ProfileCategories profile, IReadOnlyCollection<IStructure> structures, bool strict, bool combineWithAnd, bool invertResult);

        IEnumerable<RegisteredSubstance> GetUnprofiled(ProfileCategories profile, IReadOnlyCollection<ISubstanceSource> sources);
        IEnumerable<RegisteredSubstance> GetUnprofiled(ProfileCategories profile, IReadOnlyCollection<IStructure> sources);
        /// <summary>
        /// The bulk read returns a read-only dictionary from each structure to its result strings;
        /// the single form returns a list.
        /// </summary>
        IReadOnlyDictionary<IStructure, IReadOnlyCollection<string>> GetResults(IEnumerable<IStructure> structures, ProfileCategories profile);
        IReadOnlyList<string> GetResults(IStructure smilesID, ProfileCategories profile);
        IEnumerable<SubstanceProfiles> GetResultsForSource(IEnumerable<ISubstanceSource> sources, ProfileCategories profile);


        void WriteResults(IStructure smilesID, ProfileCategories prof, IEnumerable<CategoryInfo> result);
        /// <summary>
        /// Generic in T, so the caller chooses the element type of the ID collection.
        /// </summary>
        void DeleteResults<T>(ProfileCategories prof, ICollection<T> smilesIDs);
    }
    /// <summary>
    /// Registers repositories into a StructureMap IContainer.
    /// </summary>
    public interface IRepositoriRegistrator
    {
        /// <summary>
        /// Takes a StereoMode with the container, while RegisterNamedRepositories takes only the
        /// container.
        /// </summary>
        void RegisterRepositories(global::StructureMap.IContainer container,global::Toolbox.General.StereoMode mode);
        void RegisterNamedRepositories(global::StructureMap.IContainer container);
    }
}
