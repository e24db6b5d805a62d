using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.Toolbox.Interfaces.Control;
using RENDALOR.Toolbox.Interfaces.ToolboxObjects.Profiling;
using RENDALOR.Toolbox.Server.Declarations.Results.Profiling;
using System;
using System.Collections.Generic;

namespace RENDALOR.Toolbox.Server.Declarations.DomainObjects
{
    /// <summary>
    /// All iterfaces related to server calculators need to implement this one
    /// </summary>
    public interface IDomainToolboxProfiler :
        IToolboxDomainObject, 
        IToolboxProfiler
    {

        /// <summary>
        /// Returns result of profiling for a target
        /// </summary>
        /// <param name="target">target</param>
        /// <param name="doNotReadCacheForRootChem">if true, database access is forced even if this is the root target chemical</param>
        /// <returns></returns>
        IProfilingResult GetResultsOf(IWorkBasket target, bool doNotReadCacheForRootChem);

        /// <summary>
        /// Returns categories, which the target chemical could belong to. 
        /// </summary>
        /// <param name="target"></param>
        /// <param name="doNotReadCacheForRootChem">if true, database access is forced even for root chem</param>
        /// <returns>Collection of category names</returns>
        IEnumerable<string> GetCategoriesOf(IWorkBasket target, bool doNotReadCacheForRootChem);
        

        /// <summary>
        /// Informs whether the profiling process is currently in category mode mode.
        /// </summary>
        bool WorkInCategoryMode { get; }


        /// <summary>
        /// Obtain flag whether the profiling results can be cached
        /// </summary>
        bool CanBeCached { get; }

        /// <summary>
        /// Obtain profiling result for given category - category is defined as set of structures
        /// </summary>
        /// <param name="target"></param>
        /// <param name="wholeCategory"></param>
        /// <returns></returns>
        IProfilingResult GetCategoryResult(IWorkBasket target, IReadOnlyList<IStructure> wholeCategory);

        /// <summary>
        /// calculate categories for a list of baskets
        /// </summary>
        IReadOnlyDictionary<IStructure, IReadOnlyCollection<string>> GetResultsForSet(IReadOnlyList<IWorkBasket> baskets);


        /// <summary>
        /// Externally fill cache without immediate profiling. Used
        /// for batch processing. Returns only those that were found in cache. Ignores rest of 
        /// basket - must be calculated using other means
        /// </summary>
        IEnumerable<Tuple<IStructure, IProfilingResult>> GetResultsFromCache(IEnumerable<IStructure> structures, IToolboxTask task);

        /// <summary>
        /// Maps each structure to a list of profiling results, so one structure can carry several
        /// results. It takes the domain task, whereas GetResultsFromCache takes a plain
        /// IToolboxTask. The target is given as a single structure, unlike the basket-based methods
        /// above, which take a work basket.
        /// </summary>
        Dictionary<IStructure, List<IProfilingResult>> GetCategoriesByComposition(IDomainTask task, IStructure target);
    }
}
