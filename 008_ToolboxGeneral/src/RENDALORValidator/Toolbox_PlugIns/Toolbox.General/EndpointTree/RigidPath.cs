/*
 * Holds an immutable list of path nodes and a lowercase PathKey derived from them, which drives
 * hashing and object equality. Nodes come either from a delimited string, where each piece passes
 * through MetaDataUnifyHelper.UnifyRigidPath, or from a sequence copied as is. The list and
 * PathKey must stay in step: every constructor sets both, and PathKey, which is not a data member,
 * is rebuilt after deserialization.
 */
using Toolbox.General.Helper;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Toolbox.General.EndpointTree
{
    [DataContract]
    public class RigidPath : IRigidPath
    {
        public static string PathKeyDelimiter => " | ";

        [DataMember]
        private readonly List<string> _endpointPath;

        /// <summary>
        /// Leaf and Root throw on an empty path because Last and First do.
        /// </summary>
        public string Leaf => _endpointPath.Last();
        public string Root => _endpointPath.First();
        public string PathKey { get; private set; }

        public RigidPath(string path, char delimiter = '#')
        {

            _endpointPath = path.Split(delimiter).Select(MetaDataUnifyHelper.UnifyRigidPath).ToList();
            _endpointPath.TrimExcess();

            PathKey = ToKey(_endpointPath);
        }

        public RigidPath(IEnumerable<string> nodes)
        {
            _endpointPath = new List<string>(nodes);
            _endpointPath.TrimExcess();

            PathKey = ToKey(_endpointPath);
        }

        /// <summary>
        /// The key is copied instead of recomputed, which gives the same result because the nodes
        /// are copied unchanged.
        /// </summary>
        public RigidPath(RigidPath path)
        {
            _endpointPath = new List<string>(path);
            _endpointPath.TrimExcess();
            PathKey = path.PathKey;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public IEnumerator<string> GetEnumerator()
        {
            return _endpointPath.GetEnumerator();
        }

        public int Count => _endpointPath.Count;

        public string this[int index] => _endpointPath[index];

        /// <summary>
        /// Compares node by node, ignoring case under the invariant culture; a different count
        /// fails at once.
        /// </summary>
        public bool Equals(IReadOnlyList<string> other)
        {
            if (other == null || Count != other.Count) return false;

            for (var i = 0; i < Count; i++)
                if (!this[i].Equals(other[i], StringComparison.InvariantCultureIgnoreCase))
                    return false;

            return true;
        }

        public bool Equals(IRigidPath other)
        {
            if (other == null)
                return false;

            var temp = new List<string>(other);

            return this.Equals(temp);
        }


        /// <summary>
        /// Prefix test: true when this path's leading nodes match all of the other path's nodes,
        /// ignoring case; for example A#B#C contains a#b but not A#C.
        /// </summary>
        public bool Contains(IRigidPath other)
        {
            if (Count < other.Count) return false;

            for (var i = 0; i < other.Count; i++)
                if (!string.Equals(this[i], other[i], StringComparison.InvariantCultureIgnoreCase))
                    return false;

            return true;
        }

        /// <summary>
        /// PathKey carries no DataMember attribute, so without this hook a deserialized path would
        /// be left with a null key.
        /// </summary>
        [OnDeserialized]
        private void RestoreSerialized(StreamingContext sc)
        {
            PathKey = ToKey(_endpointPath);
        }

        public override string ToString()
        {
            return DelimitedString();
        }

        public string DelimitedString(string delimiter = "#")
        {
            return string.Join(delimiter, _endpointPath);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            var other = obj as RigidPath;
            return other != null &&
                   PathKey.Equals(other.PathKey, StringComparison.InvariantCultureIgnoreCase);
        }

       public override int GetHashCode()
        {
            return (PathKey != null ? PathKey.GetHashCode() : 0);
        }

        public static bool operator ==(RigidPath left, RigidPath right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(RigidPath left, RigidPath right)
        {
            return !Equals(left, right);
        }

        /// <summary>
        /// Lowercases each node and joins the nodes with PathKeyDelimiter, e.g. ["Root","Leaf"]
        /// gives "root | leaf", so paths that differ only in case share a key and a hash code.
        /// </summary>
        public static string ToKey(IEnumerable<string> path)
        {
            return string.Join(PathKeyDelimiter, path.Select(x => x.ToLower()));
        }

    }
}
