using System.Collections.Generic;
using System.Linq;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.AtomQualifiers;

namespace RENDALOR.MolGraph.RingModel.HuckelRules
{
    using Ring = Algorithms.RingPerception.Ring;

    public partial class HuckelRuleRevised
    {
        /// <summary>
        /// Pi electrons an atom written aromatic gives to its ring: 1 for c, pyridine n, n+ (or n=O, an N-oxide without its
        /// charges) or o+, 2 for a lone pair (pyrrole n, o, s, c-), 0 for c+ or a carbon with an exocyclic double bond.
        /// </summary>
        /// <param name="atom">Aromatic atom</param>
        /// <param name="usedBondCode">Doubled order of its bonds (4 marks a lone pair donor, see UsedCovalentBondsCode)</param>
        /// <param name="totalPiElectrons">Sum to add to</param>
        /// <returns>False when the element cannot be aromatic.</returns>
        private bool GetAromaticAtomPiElectronContribution(IConnectedAtom atom, int usedBondCode, ref uint totalPiElectrons)
        {
            int charge = (int)atom.Charge;
            int aromaticBonds = atom.Links.Count(x => x.Bond == BondType.Aromatic);
            uint electrons;
            switch (atom.Element)
            {
                case ChemicalElement.C:
                    // Each aromatic bond is taken as 3 in the code. A remainder of 4 or more, e.g.
                    // 10 − 2·3 for two aromatic bonds and a double bond, marks a carbon with an
                    // extra double bond, which gives 0.
                    if (charge < 0) electrons = 2;
                    else if (charge > 0 || usedBondCode - 3 * aromaticBonds >= 4) electrons = 0;
                    else electrons = 1;
                    break;
                case ChemicalElement.N:
                case ChemicalElement.P:
                case ChemicalElement.As:
                    // A neutral atom with no double bond gives a lone pair when it has a code of
                    // 4, three links or a written hydrogen. Otherwise it is pyridine-like and
                    // gives 1.
                    if (charge < 0) electrons = 2;
                    else if (charge > 0 || atom.Links.Any(x => x.Bond.IsDouble())) electrons = 1;
                    else electrons = usedBondCode == 4 || atom.Links.Count == 3 || atom.HydrogensExplicit > 0 ? 2u : 1u;
                    break;
                case ChemicalElement.O:
                case ChemicalElement.S:
                case ChemicalElement.Se:
                case ChemicalElement.Te:
                    // A positive charge leaves 1 electron for the ring. Otherwise a lone pair
                    // gives 2.
                    electrons = charge > 0 ? 1u : 2u;
                    break;
                case ChemicalElement.B:
                    electrons = charge < 0 ? 1u : 0u;
                    break;
                default:
                    // An element not listed makes the result false and leaves the sum unchanged.
                    return false;
            }
            totalPiElectrons += electrons;
            return true;
        }

        /// <summary>
        /// Pi electrons an atom of a Kekulé form gives to a ring: 1 for a double bond inside a ring, 2 for a lone pair
        /// (n, o, s with single ring bonds, c-), 0 for c+, boron or an exocyclic double bond to a carbon.
        /// </summary>
        /// <returns>False when the atom keeps the ring from being aromatic (sp3 carbon, triple bond).</returns>
        private bool GetNonAromaticAtomPiElectronContribution(IConnectedAtom atom, IReadOnlyList<Ring> rings, Ring ring, ref uint totalPiElectrons)
        {
            // A triple bond on the atom rules out the whole ring.
            if (atom.Links.Any(x => x.Bond == BondType.Triple))
                return false;

            // Only the first double bond of the atom is considered.
            var doubleBond = atom.Links.FirstOrDefault(x => x.Bond.IsDouble());
            if (doubleBond != null)
            {
                // A double bond to an atom sharing this ring, or any ring with the atom, is
                // endocyclic. This is how fused rings are counted.
                if (ring.Contains(doubleBond.ToAtom) || rings.Any(r => r.Contains(atom) && r.Contains(doubleBond.ToAtom)))
                {
                    totalPiElectrons += 1;
                    return true;
                }
                // exocyclic double bond: its electrons stay outside the ring
                return atom.Element == ChemicalElement.C && doubleBond.ToAtom.Element != ChemicalElement.C;
            }

            int charge = (int)atom.Charge;
            switch (atom.Element)
            {
                case ChemicalElement.C:
                    // c- gives 2 and c+ gives 0. A neutral carbon with no double bond is sp3 and
                    // stops the ring.
                    if (charge < 0) totalPiElectrons += 2;
                    else if (charge == 0) return false;
                    return true;
                case ChemicalElement.N:
                case ChemicalElement.P:
                case ChemicalElement.As:
                    // A positive atom without a double bond has no lone pair to give.
                    if (charge > 0) return false;
                    totalPiElectrons += 2;
                    return true;
                case ChemicalElement.O:
                case ChemicalElement.S:
                case ChemicalElement.Se:
                case ChemicalElement.Te:
                    if (charge > 0) return false;
                    totalPiElectrons += 2;
                    return true;
                case ChemicalElement.B:
                    // Neutral boron adds 0 electrons. Charged boron stops the ring.
                    return charge == 0;
            }
            return false;
        }
    }
}
