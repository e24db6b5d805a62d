/*
 * Looks up the allowed valence states for one chemical element, keyed by formal charge. Calculate
 * picks the first stored state that can hold a given explicit valence, and throws a
 * ValenceException when none can. Patch rewrites the charge table in place. Because the
 * constructor stores the caller's dictionary reference, every change made by Patch is visible to
 * anyone else holding that dictionary.
 */
using System.Collections.Generic;
using System.Linq;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.AtomQualifiers;

namespace RENDALOR.MolGraph.ValenceModel {
    public class ImplicitValenceCalculator {
        /// <summary>
        /// Maps a formal charge to its valence states. The lists are scanned in stored order, so
        /// their order decides which state Calculate returns.
        /// </summary>
        private readonly Dictionary<int, IReadOnlyList<int>> _relations;
        public ChemicalElement Element { get; }

        /// <summary>
        /// Returns the first state that is at least explicitValence. For example, with states [3,
        /// 5] an explicit valence of 4 returns 5. The second argument of the exception is true when
        /// the charge has no entry and false when every state is too small.
        /// </summary>
        public int Calculate(IAtom atom, int explicitValence) {
            if (_relations.ContainsKey((int)atom.Charge)) {
                var valentStates = _relations[(int)atom.Charge];
                for(int i = 0; i < valentStates.Count; i++) {
                    if (explicitValence <= valentStates[i])
                        return valentStates[i];

                }

                throw new ValenceException(atom, false, explicitValence);
            }

            throw new ValenceException(atom, true, explicitValence);
        }

        /// <summary>
        /// Works the same way as the atom overload, but takes the charge directly and reports no
        /// atom in the exception.
        /// </summary>
        public int Calculate(int charge, int explicitValence) {
            if (_relations.ContainsKey(charge)) {
                var valentStates = _relations[charge];
                for(int i = 0; i < valentStates.Count; i++) {
                    if (explicitValence <= valentStates[i])
                        return valentStates[i];

                }

                throw new ValenceException((IAtom)null, false, explicitValence);
            }

            throw new ValenceException((IAtom)null, true, explicitValence);
        }

        /// <summary>
        /// Only replaces charges that already have an entry. An unknown charge is left absent, and
        /// a null array removes the existing entry.
        /// </summary>
        public void Patch(int charge, int[] valencies) {
            IReadOnlyList<int> existing;
            if(_relations.TryGetValue(charge, out existing)) {
                _relations.Remove(charge);
                if (valencies != null){
                    _relations.Add(charge, valencies);
                }
            }
        }

        public IReadOnlyList<int> ValentStates(Charges charge) {
            IReadOnlyList<int> result;
            // An unknown charge yields a fresh empty list rather than null.
            if (!_relations.TryGetValue((int)charge, out result)) result = new List<int>();

            return result;
        }

        public IReadOnlyList<int> ValentStates(int charge) {
            IReadOnlyList<int> result;
            if (!_relations.TryGetValue(charge, out result)) result = new List<int>();

            return result;
        }

        /// <summary>
        /// Returns null for an unknown charge and 0 for a known charge with an empty list;
        /// otherwise it returns the first stored state.
        /// </summary>
        public int? NormalValency(int charge) {
            if (_relations.ContainsKey(charge))
                return _relations[charge].FirstOrDefault();

            return null;
        }

        public ImplicitValenceCalculator(ChemicalElement element, Dictionary<int, IReadOnlyList<int>> relations) {
            Element = element;
            _relations = relations;
        }
    }
}
