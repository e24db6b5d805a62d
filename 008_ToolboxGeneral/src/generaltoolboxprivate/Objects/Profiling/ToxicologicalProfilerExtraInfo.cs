using System;
using System.Collections.Generic;
using System.Linq;

namespace Toolbox.General.Objects.Profiling
{
    /// <summary>
    /// Extra information for categories returned from the toxicological profiling
    /// </summary>
    [Serializable]
    public class ToxicologicalProfilerExtraInfo
    {
        /// <summary>
        /// The caption labels for each extra information
        /// </summary>
        public List<string> CategoryLabels;

        /// <summary>
        /// The tox profiler extra info definition for each data category
        /// </summary>
        public List<List<ToxicologicalProfilerExtraInfoItem>> CorrespondingToxInfo;

        /// <summary>
        /// Creates an empty instance
        /// </summary>
        public ToxicologicalProfilerExtraInfo()
        {
            CategoryLabels = new List<string>();
            CorrespondingToxInfo = new List<List<ToxicologicalProfilerExtraInfoItem>>();
        }

        /// <summary>
        /// Creates an instance by copying the data from the given instance
        /// </summary>
        public ToxicologicalProfilerExtraInfo(ToxicologicalProfilerExtraInfo source) : this()
        {
            // Shallow copy: the outer lists are new, but the inner lists and their items are
            // shared with the source. Changing an inner list affects both instances.
            CategoryLabels.AddRange(source.CategoryLabels);
            CorrespondingToxInfo.AddRange(source.CorrespondingToxInfo);
        }
    }

    /// <summary>
    /// An extra information item needed for the toxicological profiler
    /// </summary>
    [Serializable]
    public sealed class ToxicologicalProfilerExtraInfoItem
    {
        /// <summary>
        /// Not null after either constructor. Only the Children setter can replace it, including
        /// with null.
        /// </summary>
        private List<ToxicologicalProfilerExtraInfoItem> _children;

        /// <summary>
        /// The label of this information item.
        /// </summary>
        public string MetadataLabel;

        /// <summary>
        /// The value of the information item
        /// </summary>
        public string MetadataValue;

        /// <summary>
        /// Constructor with parameters
        /// </summary>
        /// <param name="label">The metadata label</param>
        /// <param name="value">The metadata value</param>
        /// <param name="childs">The child sub-items</param>
        public ToxicologicalProfilerExtraInfoItem(string label, string value, IEnumerable<ToxicologicalProfilerExtraInfoItem> childs)
            : this()
        {
            // The chained default constructor runs first, so _children exists before AddRange.
            // Null childs leaves it empty, and given items are added by reference.
            MetadataLabel = label;
            MetadataValue = value;
            if (childs!=null)
                _children.AddRange(childs);
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ToxicologicalProfilerExtraInfoItem()
        {
            _children = new List<ToxicologicalProfilerExtraInfoItem>();
        }

        /// <summary>
        /// Gets the children information items, if any.
        /// </summary>
        public List<ToxicologicalProfilerExtraInfoItem> Children
        {
            get => _children;
            // Replaces the list itself, so a list assigned here is shared with the caller.
            set => _children = value;
        }

        /// <summary>
        /// Returns a string representation for this instance.
        /// </summary>
        public string ItemString => string.IsNullOrEmpty(MetadataValue) ? MetadataLabel + " Not defined" : MetadataValue;
    }
}
