/*
 * Describes a profiler for the client: the id part plus its category list, category colours, type
 * and flags. The category list is copied into a list on construction, and IndexOfCategory finds a
 * category's position in it. CategoryColors and ReturnsPreorderedResults are not constructor
 * arguments and stay at their defaults until set.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;
using Toolbox.General.Objects;
using Toolbox.General.Objects.Profiling;

namespace RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata
{
    /// <summary>
    /// Information about a profiler: its categories, colours and type.
    /// </summary>
    [DataContract]
    public class ProfilerToolboxObjectInfo : ToolboxObjectInfo, IProfilerToolboxObjectInfo
    {
        public ProfilerToolboxObjectInfo(IToolboxObjectId id, string counterProfile, IEnumerable<string> allCategories, EnCategoryType profilerType,
            ToxicologicalProfilerExtraInfo toxProfilerExtraInfo, bool canAddDomain) : base(id)
        {
            CounterProfile = counterProfile;
            // A null sequence stays null rather than becoming an empty list; IndexOfCategory
            // allows for that.
            AllCategories = allCategories?.ToList();
            ProfilerType = profilerType;
            ToxProfilerExtraInfo = toxProfilerExtraInfo;
            CanAddDomain = canAddDomain;
        }

        [DataMember]
        public ToxicologicalProfilerExtraInfo ToxProfilerExtraInfo { get; set; }

        [DataMember]
        public IReadOnlyList<string> AllCategories { get; set; }

        /// <summary>
        /// Not set by the constructor, so it is null until assigned.
        /// </summary>
        [DataMember]
        public IReadOnlyDictionary<string, Color> CategoryColors { get; set; }

        [DataMember]
        public EnCategoryType ProfilerType { get; set; }

        [DataMember]
        public string CounterProfile { get; private set; }

        [DataMember]
        public bool ReturnsPreorderedResults { get; set; }

        [DataMember]
        public bool CanAddDomain { get; private set; }

        /// <summary>
        /// Linear search with ordinal, case-sensitive string equality, returning the first match,
        /// so with duplicate names the earlier index wins. It gives -1 when the list is null or
        /// lacks the category. For example, categories ["A", "B"] give 1 for "B" and -1 for "b".
        /// </summary>
        public int IndexOfCategory(string category)
        {
            if (AllCategories == null)
                return -1;
            for (int i = 0; i < AllCategories.Count; i++)
            {
                if (AllCategories[i] == category)
                    return i;
            }
            return -1;
        }
    }
}
