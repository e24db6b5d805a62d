/*
 * Finds the largest pairings of query bonds to target bonds whose bond concepts match, using
 * depth-first backtracking. BondsMatchCombinations builds a matcher, GetCombinations starts Check2
 * from each query bond, and Check2 pairs it with each free matching target bond and recurses. The
 * bit arrays and shared stack hold the current partial pairing and are restored on backtrack.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.MolGraph.Declarations.Search;

namespace RENDALOR.MolGraph.Smart.SubSearch {
    /// <summary>
    /// Provide match for bonds set
    /// </summary>
    public class BondsMatcher {
        private readonly IReadOnlyList<RAtomLink> _bondsList1;
        private readonly IReadOnlyList<RAtomLink> _bondsList2;
        private readonly BitArray _used1;
        private readonly BitArray _used2;
        /// <summary>
        /// Longest pairing seen so far; it only grows, so sets recorded before it grew are pruned
        /// in GetCombinations.
        /// </summary>
        private int _maxLen;

        private BondsMatcher(IReadOnlyList<RAtomLink> bondsList1,
            IReadOnlyList<RAtomLink> bondsList2) {
            _bondsList1 = bondsList1;
            _bondsList2 = bondsList2;
            _used1 = new BitArray(_bondsList1.Count);
            _used2 = new BitArray(_bondsList2.Count);
        }

        private readonly List<MathcBondsSet> _foundComb = new List<MathcBondsSet>();

        private void Check2(int idx2, int count2, Stack<MatchBondsPear> stack) {
            // count2 is how many query bonds are already paired, so recursion depth never exceeds
            // the query list length.
            if (count2 == _bondsList2.Count)
                return;
            if(_used2[idx2])
                return;
            count2++;
            _used2[idx2] = true;
            for (int idx = 0; idx < _bondsList1.Count; idx++) {
                // The query bond concept decides the match against the target bond type, with the
                // cyclic flag always false.
                if (_used1[idx] || !_bondsList2[idx2].Bond.CanMatch(_bondsList1[idx].Bond, false))
                    continue;
                _used1[idx] = true;
                stack.Push(new MatchBondsPear(_bondsList1[idx], _bondsList2[idx2], idx, idx2));
                // Every prefix of the pairing is offered, not only complete ones; RegisterMatch
                // skips any shorter than the current maximum.
                RegisterMatch(stack);
                for (int v = 0; v < _bondsList2.Count; v++) {
                    Check2(v, count2, stack);
                }
                stack.Pop();
                _used1[idx] = false;
            }
            _used2[idx2] = false;
        }

        private void RegisterMatch(Stack<MatchBondsPear> stack) {
            if (stack.Count < _maxLen)
                return;
            _maxLen = System.Math.Max(stack.Count, _maxLen);
            var freeAtoms1 = _bondsList1.Where((t, i) => !_used1[i]).ToList();
            var freeAtoms2 = _bondsList2.Where((t, i) => !_used2[i]).ToList();
            var correspondence = new MathcBondsSet(stack, freeAtoms1, freeAtoms2);
            if (!_foundComb.Contains(correspondence)) _foundComb.Add(correspondence);
        }

        private ICollection<MathcBondsSet> GetCombinations() {
            var stack = new Stack<MatchBondsPear>();
            for (int idx = 0; idx < _bondsList2.Count; idx++) {
                Check2(idx, 0, stack);
            }

            // Example: a one-bond pairing found first sets _maxLen to 1, a later two-bond pairing
            // raises it to 2, so the earlier set is removed here.
            for (int idx = _foundComb.Count - 1; idx >= 0; idx--) {
                if (_foundComb[idx].BondsMatch.Count < _maxLen)
                    _foundComb.RemoveAt(idx);
            }
            return _foundComb.Distinct().ToList();
        }

        /// <summary>
        /// Search for matching of bond sets
        /// </summary>
        /// <param name="bondsList1">the target list of links</param>
        /// <param name="bondsList2">the query list of links</param>
        /// <param name="bondsMatchSet">Output list of matches (collection of interconnect IBondsList structs)</param>
        /// <returns>true if at least one such match exist</returns>
        public static bool BondsMatchCombinations(IReadOnlyList<RAtomLink> bondsList1, IReadOnlyList<RAtomLink> bondsList2,
            out ICollection<MathcBondsSet> bondsMatchSet) {
            // Null lists give a null result and false; empty lists give an empty collection and
            // false.
            if (bondsList1 == null || bondsList2 == null) {
                bondsMatchSet = null;
                return false;
            }
            var skm = new BondsMatcher(bondsList1, bondsList2);
            bondsMatchSet = skm.GetCombinations();

            return bondsMatchSet.Count > 0;
        }
    }
}
