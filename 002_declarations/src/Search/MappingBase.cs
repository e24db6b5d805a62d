/*
 * Keeps distinct items in a hash set behind ICollection<T>; Add and Remove are virtual so derived
 * types can intercept changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace RENDALOR.MolGraph.Declarations.Search {
    public class MappingBase<T> : ICollection<T>
        where T : class {
        protected readonly HashSet<T> Mapping;

        public MappingBase(IEnumerable<T> collection) {
            // Duplicate inputs collapse to one entry, so Count can be below the input's length.
            Mapping = new HashSet<T>(collection);
        }

        public int Count => Mapping.Count;

        public bool IsReadOnly => false;

        public virtual void Add(T item) {
            // A duplicate is ignored and the set's false result is dropped.
            Mapping.Add(item);
        }

        public void Clear() {
            Mapping.Clear();
        }

        public bool Contains(T item) {
            return Mapping.Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex) {
            Mapping.CopyTo(array, arrayIndex);
        }

        public IEnumerator<T> GetEnumerator() {
            // Order is the set's, not insertion order.
            return Mapping.GetEnumerator();
        }

        public virtual bool Remove(T item) {
            return Mapping.Remove(item);
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return GetEnumerator();
        }
    }
}
