/*
 * Profiler that maps a work basket target to category name strings and exposes its type, its full
 * category set, flags for category independence and preordered results, a counter category, and
 * literature for each category.
 */
using System.Collections.Generic;
using RENDALOR.Toolbox.Interfaces.Control;
using Toolbox.General.Objects.Profiling;

namespace RENDALOR.Toolbox.Interfaces.ToolboxObjects.Profiling
{
    public interface IToolboxProfiler : IToolboxObject
    {
        IEnumerable<string> GetCategoriesOf(IWorkBasket target);
        
        EnCategoryType ProfilerType { get; }

        bool IndependentCategories { get; }
        
        IProfilingCategories AllCategories { get; }

        bool ReturnsPreorderedResults { get; }

        string CounterCategory { get; }

        string GetLiteratureForCategory(string category);
    }
}
