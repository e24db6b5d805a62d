/*
 * Keeps at most one result per structure in a concurrent dictionary, and a later result for the
 * same structure replaces the earlier one. The counter therefore counts structures with data and
 * rises only when a new key is added. Multi-value input is reduced to its last element. Filtering,
 * enumeration and merging mirror the multi-value bucket over single values.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using RENDALOR.Toolbox.Interfaces.Chemicals;

namespace RENDALOR.Toolbox.Server.Declarations.Results.ResultObjects.ResultBuckets
{
    public class SingleValueResultBucket<T> : AbstractResultsBucket<T>
    {
        private readonly ConcurrentDictionary<IStructure, T> _data;
        /// <summary>
        /// Replacing a value leaves this unchanged, so it tracks the number of stored structures.
        /// </summary>
        private int _dataCount;
        public override void Clear() { _data.Clear(); _dataCount = 0; }

        public SingleValueResultBucket(Guid producerId)
            : base(producerId)
        {
            _data = new ConcurrentDictionary<IStructure, T>();
        }

        public override IResultsBucket<T> FilterBuckets(
            Func<IStructure, IEnumerable<T>, IEnumerable<T>> filterFunc)
        {
            var filteredBucket = new SingleValueResultBucket<T>(ProducerId);

            var enumeration = _data.ToList();

            foreach (var kvPair in enumeration)
            {
                // The single value is wrapped in an array so the filter can share the multi-value
                // signature.
                T[] actual = { kvPair.Value};
                var result = filterFunc(kvPair.Key, actual);
                // Only the last element of the filter output is kept; empty output leaves the
                // structure out.
                filteredBucket.AddResults(kvPair.Key, result);
            }

            return filteredBucket;
        }

        public override int ChemCount => _data.Keys.Count;
        public override int DataCount => _dataCount;
        public override bool IsEmpty => _data.IsEmpty;

        
        public override void AddResults(IStructure chem, IEnumerable<T> results)
        {
            // For results [a, b, c] only c is stored; an empty sequence stores nothing.
            var list = results.ToList();
            if (list.Count > 0)
                AddResult(chem, list[list.Count - 1]);
        }

        public override void AddOrUpdateResults(IStructure chem, IEnumerable<T> results)
        {
            // Unlike AddResults, Last throws InvalidOperationException when the sequence is empty.
            AddResult(chem, results.Last());
        }

        public override void AddResult(IStructure chem, T result)
        {
            // TryAdd succeeds only for a new structure, so the counter rises once per key.
            // Otherwise the value is overwritten and the count does not change.
            if (_data.TryAdd(chem, result))
                Interlocked.Increment(ref _dataCount);
            else
                _data.AddOrUpdate(chem, result, (s, r) => result);
        }
        
        public override IReadOnlyList<T> GetAllResults()
        {
            return _data.Values.ToList();
        }

        public override IReadOnlyList<IStructure> GetStructures()
        {
            return _data.Keys.ToList();
        }

        public override bool GetResultsOf(IStructure chem, out IReadOnlyList<T> result)
        {
            var foundSomething = _data.TryGetValue(chem, out var singleVal);
            if (!foundSomething)
            {
                result = null;
                return false;
            }
            // The value is wrapped in a one-element array to meet the list-returning contract.
            result = new [] { singleVal };
            return true;
        }
        
        public override void GetChemicalsWithData(ICollection<IStructure> container)
        {
            foreach(var value in _data.Keys)
                container.Add(value);
        }

        public override IEnumerator<Tuple<IStructure, T>> GetEnumerator()
        {
            // Takes a snapshot, then yields one tuple per structure.
            return _data.ToList()
            .Select(kv=>new Tuple<IStructure, T>(kv.Key, kv.Value))
            .GetEnumerator(); 
        }

		internal IEnumerable<KeyValuePair<IStructure, T>> AllData()
		{
			// Returns the live dictionary, not a copy; AddOther in both bucket kinds reads it.
			return _data;
		}

        public override void AddOther(IResultsBucket<T> otherBucket)
        {
            switch (otherBucket)
            {
                // Each bag reduces to the element it enumerates last, and ConcurrentBag gives no
                // ordering guarantee.
                case MultiValueResultBucket<T> multiValueResultBucket:
                    foreach (var keyValuePair in multiValueResultBucket.AllData())
                        AddResults(keyValuePair.Key, keyValuePair.Value);
                    break;

                // For structures both buckets share, values from the other bucket overwrite the
                // existing ones.
                case SingleValueResultBucket<T> singleValueResultBucket:
                    foreach (var keyValuePair in singleValueResultBucket.AllData())
                        AddResult(keyValuePair.Key, keyValuePair.Value);
                    break;

                // Any other IResultsBucket implementation is rejected.
                default: throw new ArgumentException($"Unknown data bucket: {otherBucket}");
            }
        }
	}
}
