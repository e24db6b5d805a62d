/*
 * Stores pairs of items as a map from each item to the set of its partners. When BiDirectional is
 * set, each Add and Remove updates both directions, so Contains(a, b) and Contains(b, a) agree.
 * Otherwise only item1 to item2 is stored, and Contains is directional. Remove leaves an empty
 * partner set in place when a key loses its last partner.
 */
using System.Collections.Generic;

namespace RENDALOR.MolGraph.Algorithms.Data
{
    public class HashPair<T>

    {
        #region Storage

        private readonly Dictionary<T, HashSet<T>> _hash = new Dictionary<T, HashSet<T>>();

        #endregion

        protected bool Get(T key, out HashSet<T> thash)
        {
            return _hash.TryGetValue(key, out thash);
        }

        public bool BiDirectional { get; }

        public bool Contains(T item1, T item2)
        {
            // Looks only at item1's set; a missing key gives false.
            if (_hash.TryGetValue(item1, out var h))
                return h.Contains(item2);
            return false;
        }

        public void Remove(T item1, T item2)
        {
            if (Get(item1, out var h))
            {
                h.Remove(item2);
            }

            if (BiDirectional)
            {
                if (Get(item2, out h))
                {
                    h.Remove(item1);
                }
            }
        }

        public bool Add(T item1, T item2)
        {
            // Only the item1-to-item2 direction is checked. In bidirectional mode, Add keeps both
            // directions together, so this check is enough.
            if (Contains(item1, item2))
            {
                return false;
            }

            HashSet<T> hash;
            if (Get(item1, out hash))
            {
                hash.Add(item2);
            }
            else
            {
                hash = new HashSet<T> {item2};
                // The dictionary throws on a null key, so null items cannot be stored.
                _hash.Add(item1, hash);
            }

            if (BiDirectional)
            {
                if (Get(item2, out hash))
                {
                    hash.Add(item1);
                }
                else
                {
                    hash = new HashSet<T> {item1};
                    _hash.Add(item2, hash);
                }
            }

            return true;
        }

        public HashPair(bool bidirectional)
        {
            BiDirectional = bidirectional;
        }
    }
}
