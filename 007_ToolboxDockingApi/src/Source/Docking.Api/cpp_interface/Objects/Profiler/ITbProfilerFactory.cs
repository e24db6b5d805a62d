using Toolbox.Docking.Api.Control;

namespace Toolbox.Docking.Api.Objects.Profiler
{
    ///<summary>
    ///Used to create Toolbox.Api.Objects.Profiler.ITbProfiler.
    /// </summary>
    public interface ITbProfilerFactory : ITbObjectFactory
    {
        /// <summary>
        /// Kind of categories this profiler produces.
        /// </summary>
        TbCategoryType ProfilerType { get; }

        ///<summary>
        ///All catergory definitions with display names and catergory id
        /// @return ProfilingCategories
        ///For elements which are not in this profiling categories, PROFILING_BACKGROUND is used.
        /// </summary>
        TbProfilingCategories AllCategories { get; }

        /// <summary>
        ///Export all category definitions hash by profiling category id
        ///@return hash value
        /// </summary>
        int? Hash { get; }

        /// <summary>
        /// Literature for one category named in AllCategories.
        /// </summary>
        string GetLiteratureForCategory(string category);

        ///<summary>
        ///Provides Toolbox.Api.Objects.Profiler.ITbProfiler to be used in calculation.
        /// </summary>
        ITbProfiler GetProfiler(ITbWorkTask task);
    }
}
