/*
 * Records the sizes and the indexes of the rings an item lies on, stored as sets. An instance made
 * with the parameterless constructor means not computed: its sets are null and every query answers
 * as if there were no rings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.AtomQualifiers.Connectivity {

    public class RingInfo: IRingInfo, ICloneable {
        private static readonly IReadOnlyList<int> EmptyInList = new List<int>();

        /// <summary>
        /// Because these are sets, two six-membered rings give the sizes {6}, while CountOfRings
        /// counts the indexes and gives 2.
        /// </summary>
        private readonly HashSet<int> _ringSize;
        private readonly HashSet<int> _ringIndexes;

        public int CountOfRings => _ringIndexes?.Count ?? 0;
        public bool Initialized { get; }

        public IEnumerable<int> RingIndexes => _ringIndexes;

        /// <summary>
        /// Returns a new list rather than the set itself, or the shared empty list when there are
        /// no sizes.
        /// </summary>
        public IEnumerable<int> RingsSizes() => _ringSize?.ToList() ?? EmptyInList;

        /// <summary>
        /// Gives 0 both when the info is not computed and when there are no sizes.
        /// </summary>
        public int MinimumSize => _ringSize == null || !_ringSize.Any() ? 0 : _ringSize.Min();

        #region  ctor

        /// <summary>
        /// Default initialization
        /// </summary>
        public RingInfo() {
            Initialized = false;
            _ringSize = null;
            _ringIndexes = null;
        }

        public RingInfo(IEnumerable<int> ringMembership, IEnumerable<int> ringIndexes) {
            _ringSize = new HashSet<int>(ringMembership);
            _ringIndexes = new HashSet<int>(ringIndexes);
            Initialized = true;
        }

        #endregion

        public bool HasNMemberRing(int n)
            => _ringSize != null && _ringSize.Contains(n);

        /// <summary>
        /// Zero asks for exactly no rings, and any other value asks for at least that many. For an
        /// item on 2 rings, arguments 1 and 2 give true, while 0 and 3 give false.
        /// </summary>
        public bool ParticipateInRings(int rings)
            => rings == 0 ? this.CountOfRings == 0 : this.CountOfRings >= rings;

        public bool OnThisCycle(int ringIndex) => _ringIndexes != null && _ringIndexes.Contains(ringIndex);

        public object Clone() {
            // The clone gets new sets built from copies of the data, and an instance that is not
            // computed stays not computed.
            return Initialized ? new RingInfo(RingsSizes(), RingIndexes) : new RingInfo();
        }
    }
}
