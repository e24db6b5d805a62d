using System;
using System.Collections.Generic;

namespace Toolbox.Docking.Api.Objects.Profiler
{
    /// <summary>
    /// Information for Profiler simulators.
    /// </summary>
    [Serializable]
    public sealed class TbProfilerInfo : TbObjectInfo
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="objFlags">Management flags.</param>
        /// <param name="profilerType">What type of profiler.</param>
        /// <param name="allCategories">Maybe a full list of categories usable in this profiler.</param>
        public TbProfilerInfo(TbObjectInfoFlags objFlags, TbCategoryType profilerType, IEnumerable<string> allCategories)
            : base(objFlags)
        {
            ProfilerType = profilerType;
            // A null category list becomes an empty list, so AllCategories is never null.
            // Otherwise the sequence is copied in order, and duplicates are kept.
            AllCategories = allCategories != null ? new List<string>(allCategories) : new List<string>();
        }
        /// <summary>
        /// What type of profiler?
        /// </summary>
        public TbCategoryType ProfilerType { get; }

        /// <summary>
        /// List of all categories.
        /// </summary>
        public IReadOnlyList<string> AllCategories { get; }
    }
}
