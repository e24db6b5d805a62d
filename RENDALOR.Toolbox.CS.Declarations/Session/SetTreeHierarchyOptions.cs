using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace RENDALOR.Toolbox.CS.Declarations.Session
{
    /// <summary>
    /// How the flexible (metadata) part of the endpoint tree is built below a rigid path: the metadata labels, in
    /// groups, in the order they make the levels of the tree. The settings of a path are those of its longest prefix that
    /// has settings (paths written with '#' between their parts).
    /// </summary>
    [DataContract]
    public class SetTreeHierarchyOptions
    {
        private static readonly IReadOnlyList<IReadOnlyList<string>> NoSettings = new List<IReadOnlyList<string>>();

        public static readonly SetTreeHierarchyOptions DefaultHierarchyOptions =
            new SetTreeHierarchyOptions(new Dictionary<string, List<List<string>>>());

        [DataMember]
        private readonly Dictionary<string, List<List<string>>> _hierarchy;

        public SetTreeHierarchyOptions(IDictionary<string, List<List<string>>> hierarchy)
        {
            _hierarchy = new Dictionary<string, List<List<string>>>(hierarchy ?? new Dictionary<string, List<List<string>>>());
        }

        /// <summary>
        /// The groups of labels, level by level, below <paramref name="rigidPath"/>.
        /// </summary>
        public IReadOnlyList<IReadOnlyList<string>> GetSettings(IReadOnlyList<string> rigidPath)
        {
            for (int length = rigidPath.Count; length >= 0; length--)
            {
                if (_hierarchy.TryGetValue(string.Join("#", rigidPath.Take(length)), out var settings))
                    return settings;
            }
            return NoSettings;
        }

        /// <summary>
        /// The labels of <paramref name="rigidPath"/> together with all labels of its settings.
        /// </summary>
        public HashSet<string> GetAllLables(IReadOnlyList<string> rigidPath)
        {
            var labels = new HashSet<string>(rigidPath);
            foreach (var group in GetSettings(rigidPath))
                labels.UnionWith(group);
            return labels;
        }
    }
}
