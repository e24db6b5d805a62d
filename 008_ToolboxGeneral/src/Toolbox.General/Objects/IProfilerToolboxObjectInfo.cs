using System.Collections.Generic;
using System.Drawing;
using Toolbox.General.Objects.Profiling;

namespace Toolbox.General.Objects
{
    /// <summary>
    /// Interface defining information dedicated to concrete instance of profiler.
    /// </summary>
    public interface IProfilerToolboxObjectInfo:IToolboxObjectInfo
    {
        /// <summary>
        /// Additional information for toxicology profiler.
        /// </summary>
        ToxicologicalProfilerExtraInfo ToxProfilerExtraInfo { get; }
   
        /// <summary>
        /// All categories provided by the profiler.
        /// </summary>
        IReadOnlyList<string> AllCategories { get; }
        
        /// <summary>
        /// The definition of category color, such as endpoint color
        /// </summary>
        IReadOnlyDictionary<string, Color> CategoryColors { get; }

        /// <summary>
        /// A enum of <see cref="EnCategoryType"/> representing the the categorization of all categories for the profiler
        /// </summary>
        EnCategoryType ProfilerType { get; }

        /// <summary>
        /// The category, which can be used as a counter.
        /// </summary>
        string CounterProfile { get; }

        /// <summary>
        /// The index of a given category
        /// </summary>
        /// <param name="category">Category to obtain index</param>
        int IndexOfCategory(string category);

        /// <summary>
        /// A flag indicating whether the categories are ordered, and they can be used as a classification tree
        /// </summary>
        bool ReturnsPreorderedResults { get; }


        /// <summary>
        /// A flag designed that the profiling is able to create new profiling categories. Affects <see cref="Toolbox.General.EndpointTree.Profiling.ProfilerDynamicCategory"/>
        /// </summary>
        bool CanAddDomain { get; }
    }
}
