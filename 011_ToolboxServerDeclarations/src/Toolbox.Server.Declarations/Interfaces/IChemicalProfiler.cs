using System.Collections.Generic;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.Toolbox.Interfaces.Control;

namespace RENDALOR.Toolbox.Server.Declarations.Interfaces
{
    /// <summary>
    /// interface for chemistry profilers (Objects sitting in Profiling namespace)
    /// </summary>
    public interface IChemicalProfiler : IListCreationOptions
    {
        

        /// <summary>
        /// List of String constants that denotes that datavalues lcoated in the object
        /// are required for profiling process. This could be also additional /other
        /// metadata, metadata on referencing datavalue (higher-order metadata); The 
        /// responsibility to retrieve such additional data is on respective profiler.
        /// This list is handled by the IObjectRequerimentSolver using RequireMetadataByName by typeof(Profiler).
        /// </summary>
        IReadOnlyList<string> GetRequirements(IToolboxTask task);

        /// <summary>
        /// Basket-level check, whereas GetRequirements is asked per task.
        /// </summary>
        IReadOnlyList<string> TestRequirements(IWorkBasket basket);

        /// <summary>
        /// Category names for one basket. InDomain answers separately whether the basket falls in
        /// the domain.
        /// </summary>
        IReadOnlyList<string> CategoriesOf(IWorkBasket basket);

        bool InDomain(IWorkBasket basket);
    }
}
