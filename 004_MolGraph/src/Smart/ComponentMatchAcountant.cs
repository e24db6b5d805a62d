using System.Collections.Generic;

namespace RENDALOR.MolGraph.Smart.SubSearch {
    /// <summary>
    /// Class for accounting matched atoms conponent index in smart expression
    /// </summary>
    public class ComponentMatchAcountant {
        /// <summary>
        /// _counter is indexed by target component and grows on demand; _query maps each bound
        /// query component to its one target component.
        /// </summary>
        private readonly List<ComponentCounter> _counter = new List<ComponentCounter>();
        private readonly Dictionary<int, int> _query = new Dictionary<int, int>();

        /// <summary>
        /// Verify if current match is allowed
        /// </summary>
        /// <param name="targetIndex">current target index</param>
        /// <param name="queryIndex">current query index</param>
        /// <returns>true if current match allowed</returns>
        public bool AllowMatch(int targetIndex, int queryIndex) {
            // Query component 0 means the query atom has no component constraint, so any target is
            // accepted and nothing is recorded.
            if (queryIndex == 0)
                return true;
            // A query component that is already bound may only map onto that same target
            // component.
            if (_query.TryGetValue(queryIndex, out int l))
                return l == targetIndex;
            // A target component beyond the list has never been bound.
            if (_counter.Count <= targetIndex)
                return true;
            return _counter[targetIndex].ComponentIndex == 0 || _counter[targetIndex].ComponentIndex == queryIndex;
        }

        /// <summary>
        /// Add match to component counter
        /// </summary>
        /// <param name="targetIndex">current target index</param>
        /// <param name="queryIndex">current query index</param>
        public void AddMatch(int targetIndex, int queryIndex) {
            if (queryIndex == 0)
                return;
            // Pads the list so targetIndex becomes valid; e.g. Count 2 and targetIndex 4 adds
            // three entries.
            if (_counter.Count <= targetIndex) {
                do {
                    _counter.Add(new ComponentCounter());
                } while (_counter.Count < targetIndex + 1);
            }
            _counter[targetIndex].ComponentIndex = queryIndex;
            _counter[targetIndex].Counter++;
            _query[queryIndex] = targetIndex;
        }

        /// <summary>
        /// Remove match from component counter
        /// </summary>
        /// <param name="targetIndex">current target index</param>
        /// <param name="queryIndex">current query index</param>
        public void Remove(int targetIndex, int queryIndex) {
            if (queryIndex == 0)
                return;
            // The binding is released only when the last matched atom of this component is
            // removed. Remove expects an earlier AddMatch for this targetIndex, otherwise the
            // index is out of range.
            _counter[targetIndex].Counter--;
            if (_counter[targetIndex].Counter <= 0) {
                _query.Remove(queryIndex);
                _counter[targetIndex].ComponentIndex = 0;
            }
        }
    }
}
