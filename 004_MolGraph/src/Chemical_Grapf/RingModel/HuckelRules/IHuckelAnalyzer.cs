/*
 * Declares the Hückel analysis over perceived rings: which rings are aromatic, which of their
 * atoms are aromatic, and which aromatic atoms have ring bonds that count as single.
 */
using System.Collections.Generic;
using RENDALOR.MolGraph.Algorithms.RingPerception;
using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.RingModel.HuckelRules
{
    /// <summary>
    /// Hückel rule: which rings and atoms are aromatic.
    /// </summary>
    public interface IHuckelAnalyzer
    {
        /// <summary>
        /// Same signature as IAromaticAtomSingleBonds.AromaticAtomWithSingleBonds, the check the
        /// valence model uses for an aromatic atom.
        /// </summary>
        bool AromaticAtomWithSingleBonds(IConnectedAtom atom);

        /// <summary>
        /// Gives the aromatic atoms through the out set rather than as a return value.
        /// </summary>
        void DefineAromaticRings(IReadOnlyList<Ring> rings, out HashSet<IConnectedAtom> aromaticAtoms);

        IReadOnlyList<Ring> GetAromaticRings(IReadOnlyList<Ring> rings);
    }
}
