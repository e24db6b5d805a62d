/*
 * Stores result buckets grouped by the integer Id of the ResultProvider that owns them, in nested
 * concurrent dictionaries so several threads can add, remove and read buckets. Readers either
 * return the buckets, cast them to IResultsBucket<T>, or ask each bucket for the results or
 * chemicals it holds for a structure. Every lookup goes through provider.Id, so two provider
 * objects with the same Id share one group.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Toolbox.Server.Declarations.ResultProviders;
using RENDALOR.Toolbox.Interfaces.Chemicals;

namespace RENDALOR.Toolbox.Server.Declarations.Results.ResultObjects
{
    public class DataContainer
    {
        /// <summary>
        /// The outer key is ResultProvider.Id; the inner dictionary uses each bucket as both key
        /// and value, acting as a concurrent set, so adding a bucket equal to one already present
        /// is ignored.
        /// </summary>
        private readonly ConcurrentDictionary<int, ConcurrentDictionary<IBasicBucket, IBasicBucket>> _data =
                new ConcurrentDictionary<int, ConcurrentDictionary<IBasicBucket, IBasicBucket>>();

        public DataContainer() { }

        /// <summary>
        /// Deep copying constructor
        /// </summary>
        public DataContainer(DataContainer other)
        {
            // ToList takes a snapshot so concurrent changes to the source do not disturb the copy;
            // each inner dictionary is rebuilt, but the bucket instances in it are shared with the
            // source.
            foreach (var item in other._data.ToList())
            {
                _data.TryAdd(item.Key, new ConcurrentDictionary<IBasicBucket, IBasicBucket>(item.Value));
            }
        }

        /// <summary>
        /// Copies only the group of copyProvider; other providers' buckets are left out, and the
        /// new container is empty if the source has no group for it.
        /// </summary>
        public DataContainer(DataContainer other, ResultProvider copyProvider)
        {
            if (other._data.TryGetValue(copyProvider.Id, out var value))
            {
                _data.TryAdd(copyProvider.Id, new ConcurrentDictionary<IBasicBucket, IBasicBucket>(value));
            }
        }

        public void AddResultsBucket(ResultProvider resultProvider, IBasicBucket bucket)
        {
            var prValue = _data.GetOrAdd(resultProvider.Id, provider => new ConcurrentDictionary<IBasicBucket, IBasicBucket>());

            prValue.TryAdd(bucket, bucket);
        }

        public void RemoveResultsBucket(ResultProvider resultProvider, IBasicBucket bucket)
        {
            if(!_data.TryGetValue(resultProvider.Id, out var values))
                return;

            values.TryRemove(bucket, out var b);
        }

        public IEnumerable<IBasicBucket> DeleteResultBuckets(ResultProvider resultProvider)
        {
            if (_data.TryRemove(resultProvider.Id, out var prBuckets))
                return prBuckets.Values;
            return new List<IBasicBucket>();
        }

        /// <summary>
        /// The cast is lazy, so a bucket that does not implement IResultsBucket&lt;T&gt; throws
        /// InvalidCastException only when the caller enumerates the returned sequence.
        /// </summary>
        public IEnumerable<IResultsBucket<T>> DeleteResultBuckets<T>(ResultProvider resultProvider)
        {
            if (_data.TryRemove(resultProvider.Id, out var prBuckets))
                return prBuckets.Values.Cast<IResultsBucket<T>>();
            return new List<IResultsBucket<T>>();
        }

        public IEnumerable<IResultsBucket<T>> GetBuckets<T>(ResultProvider resultProvider)
        {
            var buckets = new List<IResultsBucket<T>>();
            if (_data.TryGetValue(resultProvider.Id, out var prBuckets))
                buckets.AddRange(prBuckets.Values.Cast<IResultsBucket<T>>());

            return buckets;
        }

        public IEnumerable<IBasicBucket> GetBuckets(ResultProvider resultProvider)
        {
            var buckets = new List<IBasicBucket>();
            if (_data.TryGetValue(resultProvider.Id, out var prBuckets))
                buckets.AddRange(prBuckets.Values);

            return buckets;
        }

        /// <summary>
        /// Iterator: nothing runs until enumeration, so the group is read at that time rather than
        /// at the call. Each result is paired with the ProducerId of the bucket that held it.
        /// </summary>
        public IEnumerable<Tuple<Guid, T>> GetResultsAndProducer<T>(ResultProvider resultProvider, IStructure struc)
        {
            if (!_data.TryGetValue(resultProvider.Id, out var bag))
                yield break;

            foreach (var resBucket in bag.Values.Cast<IResultsBucket<T>>())
            {
                if (!resBucket.GetResultsOf(struc, out var chemRes))
                    continue;

                foreach (var aResult in chemRes)
                    yield return new Tuple<Guid, T>(resBucket.ProducerId, aResult);
            }
        }

        /// <summary>
        /// Merges the structure's results from every bucket of the provider; returns false with
        /// null when the provider has no group, and false with an empty list when no bucket has
        /// results for the structure.
        /// </summary>
        public bool GetResults<T>(ResultProvider resultProvider, IStructure struc, out List<T> results)
        {
            results = null;

            if (!_data.TryGetValue(resultProvider.Id, out var bag))
                return false;

            var list = new List<T>();
            foreach (var resBucket in bag.Values.Cast<IResultsBucket<T>>())
            {
                if (!resBucket.GetResultsOf(struc, out var chemRes))
                    continue;

                list.AddRange(chemRes);
            }

            results = list;
            return results.Count > 0;
        }

        public void GetChemicalsWithResults(ResultProvider resultProvider, ICollection<IStructure> container)
        {
            if (!_data.TryGetValue(resultProvider.Id, out var bag)) return;

            foreach (var res in bag.Values)
                res.GetChemicalsWithData(container);
        }

        public bool HasAnyResult(ResultProvider resultProvider)
        {
            return _data.TryGetValue(resultProvider.Id, out var _);
        }

        public IEnumerable<T> GetResults<T>(ResultProvider resultProvider)
        {
            if (!_data.TryGetValue(resultProvider.Id, out var bag))
                yield break;

            foreach (var resBucket in bag.Values.Cast<IResultsBucket<T>>())
            {
                foreach (var ares in resBucket.GetAllResults())
                    yield return ares;
            }
        }

        public void Clear()
        {
            _data.Clear();
        }
    }
}
