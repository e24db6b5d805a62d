/*
 * Base for buckets that map structures to results of type T, tagged with the Guid of the producer
 * that made them. Derived classes supply all storage and data operations. The base keeps only the
 * producer id and a weak link to the StructureList the bucket was added to. Enumeration yields
 * structure–result pairs through the derived GetEnumerator.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.Toolbox.Server.Declarations.ChemList;

namespace RENDALOR.Toolbox.Server.Declarations.Results.ResultObjects.ResultBuckets
{
    [DebuggerDisplay("Chemicals = {ChemCount}, Data count = {DataCount}")]
    public abstract class AbstractResultsBucket<T> : IResultsBucket<T>
    {
        /// <summary>
        /// The reference is weak, so the bucket does not keep its list alive; once that list is
        /// collected, AddedInList reads as null.
        /// </summary>
        private WeakReference<StructureList> _addedInList;

        public Guid ProducerId { get; }
        public abstract void Clear();
        public abstract IResultsBucket<T> FilterBuckets(Func<IStructure, IEnumerable<T>, IEnumerable<T>> filterFunc);
        public abstract int ChemCount { get; }
        public abstract int DataCount { get; }
        public abstract bool IsEmpty { get; }
        public abstract void AddResults(IStructure chem, IEnumerable<T> results);
        public abstract void AddOrUpdateResults(IStructure chem, IEnumerable<T> results);
        public abstract void AddResult(IStructure chem, T result);
        public abstract void AddOther(IResultsBucket<T> otherBucket);

        public abstract IReadOnlyList<T> GetAllResults();
        public abstract IReadOnlyList<IStructure> GetStructures();
        public abstract bool GetResultsOf(IStructure chem, out IReadOnlyList<T> result);

        public abstract void GetChemicalsWithData(ICollection<IStructure> container);

		public StructureList AddedInList
		{
			get
			{
				if (_addedInList == null || !_addedInList.TryGetTarget(out var @ref))
					return null;

				return @ref;
			}
			set
			{
				// Assigning the same live list again is accepted, and a different value throws.
				// After the old target has been collected, any value is accepted.
				if (_addedInList!=null && _addedInList.TryGetTarget(out var @ref))
				{
					if (@ref != value)
						throw new InvalidOperationException("Bucket cannot change 'AddedInList'");
				}
				_addedInList = new WeakReference<StructureList>(value);
			}
		}

		protected AbstractResultsBucket(Guid producerId)
        {
            ProducerId = producerId;
        }

        public abstract IEnumerator<Tuple<IStructure, T>> GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
