/*
 * Holds one result of type T per structure in a private dictionary and exposes it read-only
 * through IReadOnlyDictionary, with AddResult as the only way to fill it. A value may itself be an
 * aggregated result of the same T, forming a tree that GetResultFor searches: the direct key
 * first, then each nested aggregate in dictionary enumeration order, returning the first match.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Toolbox.Interfaces.Chemicals;

namespace RENDALOR.Toolbox.Server.Declarations.Results
{
    public abstract class AggreagatedResult<T> : IReadOnlyDictionary<IStructure, T>
    {
        private readonly Dictionary<IStructure, T> _dataDictionary = new Dictionary<IStructure, T>();

        /// <summary>
        /// Dictionary.Add throws ArgumentException if the structure is already present, so each
        /// structure can be added once.
        /// </summary>
        public void AddResult(IStructure struc, T result)
        {
            _dataDictionary.Add(struc, result);
        }

        public IEnumerable<IStructure> AllStructures => _dataDictionary.Keys;

        /// <summary>
        /// Nested aggregates are searched depth-first; the first non-null hit wins, and default(T)
        /// is returned when no level holds the structure.
        /// </summary>
        public T GetResultFor(IStructure structure)
        {
            if (_dataDictionary.TryGetValue(structure, out var res))
                return res;

            // Search for this structure among the sub results:
            foreach (var subResult in _dataDictionary.Values.Where(v => v is AggreagatedResult<T>)
                .Cast<AggreagatedResult<T>>())
            {
                var subRes = subResult.GetResultFor(structure);
                if (subRes != null)
                    return subRes;
            }

            return default(T);
        }

        public IEnumerator<KeyValuePair<IStructure, T>> GetEnumerator()
        {
            return _dataDictionary.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public int Count => _dataDictionary.Count;

        public bool ContainsKey(IStructure key)
        {
            return _dataDictionary.ContainsKey(key);
        }

        public bool TryGetValue(IStructure key, out T value)
        {
            return _dataDictionary.TryGetValue(key, out value);
        }

        public T this[IStructure key] => _dataDictionary[key];

        public IEnumerable<IStructure> Keys => _dataDictionary.Keys;

        public IEnumerable<T> Values => _dataDictionary.Values;
    }
}
