/*
 * Stores any number of results per structure in a concurrent dictionary of concurrent bags. A
 * separate result counter is updated with Interlocked after each change. AddResults and AddResult
 * append to a structure's bag, while AddOrUpdateResults replaces it. Filtering and enumeration
 * work on snapshots, and AddOther merges in either bucket kind. Bags do not keep insertion order.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Xml.Serialization;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.Toolbox.Server.Declarations.ChemList;

namespace RENDALOR.Toolbox.Server.Declarations.Results.ResultObjects.ResultBuckets
{
    public class MultiValueResultBucket<T> : AbstractResultsBucket<T>
    {
        private readonly ConcurrentDictionary<IStructure, ConcurrentBag<T>> _data;
        /// <summary>
        /// Counts results, not structures, and is changed with Interlocked outside the dictionary
        /// update.
        /// </summary>
        private int _dataCount;
        public override void Clear() { _data.Clear(); _dataCount = 0; }

        public MultiValueResultBucket(Guid producerId)
            : base(producerId)
        {
            _data = new ConcurrentDictionary<IStructure, ConcurrentBag<T>>();
        }

		public override IResultsBucket<T> FilterBuckets(
            Func<IStructure, IEnumerable<T>, IEnumerable<T>> filterFunc)
		{
			var filteredBucket = new MultiValueResultBucket<T>(ProducerId);

			// ToList takes a snapshot of the pairs, so adds made while filtering do not change
			// what is visited.
			var enumeration = _data.ToList();

			foreach (var kvPair in enumeration)
			{
			    // The filter receives a list copy of the bag. An empty filter result adds nothing,
			    // so that structure is absent from the filtered bucket.
			    IEnumerable<T> passed = filterFunc(kvPair.Key, kvPair.Value.ToList());
				filteredBucket.AddResults(kvPair.Key, passed);
			}

			return filteredBucket;
		}

		public override int ChemCount => _data.Keys.Count;
		public override int DataCount => _dataCount;
		public override bool IsEmpty => _data.IsEmpty;

		public override void AddResults(IStructure chem, IEnumerable<T> results)
		{
			// The input is materialized once, so the sequence is enumerated a single time for both
			// the bag and the count.
			var resultTypes = results as T[] ?? results.ToArray();
			// Empty input leaves the structure absent instead of adding an empty bag.
			if (!resultTypes.Any()) return;
			_data.AddOrUpdate(chem,
				c => new ConcurrentBag<T>(resultTypes),
				(c, l) =>
				{
					foreach (var r in resultTypes)
					{
						l.Add(r);
					}
					return l;
				});

			// Two calls with 3 and then 2 results for one structure give one bag of 5 results and
			// a DataCount of 5.
			Interlocked.Add(ref _dataCount, resultTypes.Length);
		}

	    public override void AddOrUpdateResults(IStructure chem, IEnumerable<T> results)
		{
			var resultTypes = results as T[] ?? results.ToArray();
			// Empty input keeps any existing results for the structure unchanged instead of
			// clearing them.
			if (!resultTypes.Any()) return;
            _data.AddOrUpdate(chem,
			    c => new ConcurrentBag<T>(resultTypes),
				(c, l) =>
				{
                    // The old bag's size is removed before the new size is added. Replacing a bag
                    // of 3 with 2 results moves DataCount from 3 to 2.
                    Interlocked.Add(ref _dataCount, -l.Count);
				    return new ConcurrentBag<T>(resultTypes);
				});

			Interlocked.Add(ref _dataCount, resultTypes.Length);
		}

		public override void AddResult(IStructure chem, T result)
		{

			_data.AddOrUpdate(chem,
				c => new ConcurrentBag<T> { result },
				(c, l) =>
				{
					l.Add(result);
					return l;
				});
			// One result is counted per call, whether it created the bag or was appended to it.
			Interlocked.Increment(ref _dataCount);
		}

		public override IReadOnlyList<T> GetAllResults()
		{
			return _data.Values.SelectMany(values => values).ToList();
		}

		public override IReadOnlyList<IStructure> GetStructures()
		{
			return _data.Keys.ToList();
		}

		public override bool GetResultsOf(IStructure chem, out IReadOnlyList<T> result)
		{
			var foundSomething = _data.TryGetValue(chem, out var list);
			if (!foundSomething)
			{
				result = null;
				return false;
			}
			// A copy is returned, so callers cannot change the stored bag.
			result = list.ToList();
			return true;
		}

		public override void GetChemicalsWithData(ICollection<IStructure> container)
		{
			foreach (var value in _data.Keys)
				container.Add(value);
		}

		public override IEnumerator<Tuple<IStructure, T>> GetEnumerator()
		{
			// Takes a snapshot of the dictionary and of each bag, then flattens them into one
			// tuple per result. A structure with 2 results yields 2 tuples.
			return _data.ToList()
			.Select(kv => new { kv, resultList = kv.Value.ToList() })
			.SelectMany(a => a.resultList, (a, data) => new Tuple<IStructure, T>(a.kv.Key, data))
			.GetEnumerator();
		}

		internal IEnumerable<KeyValuePair<IStructure, ConcurrentBag<T>>> AllData()
		{
			// Returns the live dictionary, not a copy; AddOther in both bucket kinds reads it.
			return _data;
		}

        public override void AddOther(IResultsBucket<T> otherBucket)
        {
            switch (otherBucket)
            {
                // Each bag from a multi-value source is appended to this bucket's existing results
                // for that structure.
                case MultiValueResultBucket<T> multiValueResultBucket:
                    foreach (var keyValuePair in multiValueResultBucket.AllData())
                        AddResults(keyValuePair.Key, keyValuePair.Value);
                    break;
                
                // Each value from a single-value source is added as one more result.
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
