/*
 * Rewrites pentavalent nitrogen into a charge-separated form. A nitrogen using five covalent bond
 * units, or four in some cases, gets +1. Where a bond is lowered, it goes to a ranked O, N, S or P
 * neighbour, and that neighbour gets -1. AnalyseAtom filters candidates and ranks their
 * neighbours, then DefineNitrogenCharges edits bonds, implicit hydrogens and charges, in that
 * order. Both Modify overloads run this pair per atom.
 */
using RENDALOR.Extensions;
using RENDALOR.MolGraph.AtomPropertiesLibrary;
using RENDALOR.MolGraph.AtomValidation;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.AtomQualifiers;
using RENDALOR.MolGraph.Declarations.Collections;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RENDALOR.MolGraph.Normalization
{
    internal static class ExtentAtom
    {
        public static double Electronegativity(this IAtom atom)
        {
            // A missing electronegativity becomes 0, which drops that neighbour in the ranking
            // built by AnalyseAtom.
            return AtomPropertiesLibrary.AtomPropertiesLibrary.Electronegativity(atom).GetValueOrDefault();
        }
    }
    public class NitrogenV5ToV4Plus : ModifierBaseImplcs, IModifyAtomAdjacent
    {
        /// <summary>
        /// When set, a nitrogen that started neutral and the neighbour whose bond was lowered each
        /// lose one implicit hydrogen, if they have any.
        /// </summary>
        public bool DecrementHydrogens { get; }
        /// <summary>
        /// Lets charged nitrogens and four-unit nitrogens pass AnalyseAtom.
        /// </summary>
        public bool UnifyNitrogens { get; }
        /// <summary>
        /// Allows a bond that cannot be lowered any further to be removed outright.
        /// </summary>
        public bool AllowDisconectAtoms { get; }

        public NitrogenV5ToV4Plus(bool worksOnDefinedMolecule, bool allowDisconectAtoms, bool unifyNitrogens)

            : base("NitrogenV5.Covalence.To.DativeBond", 1)
        {
            DecrementHydrogens = worksOnDefinedMolecule;
            UnifyNitrogens = unifyNitrogens;
            AllowDisconectAtoms = allowDisconectAtoms;
        }
        /// <summary>
        /// Per-atom result of AnalyseAtom, consumed once by DefineNitrogenCharges.
        /// </summary>
        class AtomInfo
        {
            public List<IEditableAtomLink> ChargedLinks { get; set; }
            public List<IEditableAtomLink> PriorityLinks { get; set; }
            public int CovalentBonds { get; set; }
        }
        private bool AnalyseAtom(IEditableConnectedAtom atom, out AtomInfo atomInfo)
        {
            atomInfo = null;
            if (atom.Element != ChemicalElement.Nitrogen) return false;
            if (!UnifyNitrogens && atom.Charge != 0) return false;
            // Even codes are halved into CovalentBonds, so 10 gives 5 and 8 gives 4; 9 and every
            // other code are rejected.
            int used = atom.UsedCovalentBondsCode();
            switch (used)
            {
                case 9:
                    return false;
                case 10:
                case 8:
                    {
                        var chargedLinks = atom.Links.Where(x => x.ToAtom.Charge.IsNegative()).ToList();
                         atomInfo = new AtomInfo();
                        atomInfo.ChargedLinks=chargedLinks;
                        // Candidates are O, N, S and P neighbours over non-aromatic bonds, highest
                        // score first. The score is 10 minus the bond code (one order higher for a
                        // negative neighbour), plus 1000 minus 100 per neighbour link, plus 1000
                        // times electronegativity. For example, two neighbours that differ only in
                        // having 1 and 3 links get 900 and 700 from the link term, so the less
                        // substituted one ranks first.
                        atomInfo.PriorityLinks = atom.Links.Where(x => ((int)x.ToAtom.Element).In((int)ChemicalElement.Oxygen, (int)ChemicalElement.Nitrogen, (int)ChemicalElement.Sulfur, (int)ChemicalElement.Phosphore) && x.Bond != BondType.Aromatic).OrderByDescending(x => (
                            (10 - ((chargedLinks.Any() && chargedLinks.Any(y => x.ToAtom == y.ToAtom))? ((int) x.Bond.IncrementBond().BondCode()):((int) x.Bond.BondCode()) )+ (1000 - (x.ToAtom.Links.Count * 100))))
                        +
                       (x.ToAtom.Electronegativity() * 1000)).ToList();

                        atomInfo.CovalentBonds = used / 2;
                        // A four-unit nitrogen continues only under UnifyNitrogens and only if it
                        // is neutral or +1.
                        if (used == 8)
                            return UnifyNitrogens && (atom.Charge == Charges.Plus1 || atom.Charge == Charges.Neutral);
                        return true;
                    }
            }
            return false;
        }
        private bool DefineNitrogenCharges(IEditableConnectedAtom atom, AtomInfo atomInfo)
        {
            var chargedLinks = atomInfo.ChargedLinks;
            var priorityLinks = atomInfo.PriorityLinks;
            IEditableAtomLink decrementedLink = null;
            // For a +1 nitrogen with a negative neighbour, the charge is moved rather than
            // created.
            if (atom.Charge == Charges.Plus1 && chargedLinks.Any())
            {
                foreach (var link in priorityLinks)
                {
                    // If the first priority link is a negative neighbour, the method returns
                    // false. A non-negative neighbour whose bond cannot be lowered (Dummy) is
                    // skipped.
                    if (!chargedLinks.Contains(link))
                    {
                        var linkCharge = chargedLinks.First();
                        var bond = link.Bond.DecrementBond();
                        if (bond == BondType.Dummy)
                        {
                            continue;
                        }
                        else
                            atom.SetBond(link.ToAtom, bond);
                        // One bond order moves from the lowered neighbour to the first negative
                        // neighbour, which becomes neutral. The lowered neighbour receives -1
                        // further down.
                        bond = linkCharge.Bond.IncrementBond();
                        atom.SetBond(linkCharge.ToAtom, bond);
                        linkCharge.ToAtom.Charge = Charges.Neutral;
                        decrementedLink = link;
                        break;
                    }
                    return false;
                }
            }
            else
            {
                // For a neutral five-unit nitrogen, the first bond to a neighbour that is not -1
                // is lowered.
                if (atom.Charge.IsNeutral() && atomInfo.CovalentBonds == 5)
                {
                    if (chargedLinks.Count <= 1)
                    {
                            foreach (var link in priorityLinks)
                        {
                            if (link.ToAtom.Charge == Charges.Minus1)
                                continue;
                            var bond = link.Bond.DecrementBond();
                            if (bond == BondType.Dummy)
                            {
                                // When the bond is removed, decrementedLink stays null, so no
                                // neighbour gets a negative charge.
                                if (!AllowDisconectAtoms)
                                    continue;
                                atom.DisconnectBoth(link.ToAtom);
                                break;
                            }
                            else
                                decrementedLink = link;
                            atom.SetBond(link.ToAtom, bond);
                            break;
                        }
                    }
                    // Still having five units means no bond changed, so the atom stays neutral.
                    if (atom.UsedCovalentBondsCode() == 10) return false;
                }
                else if (!atom.Aromatic && atom.Charge.IsNeutral() && atomInfo.CovalentBonds == 4 && atom.Links.Count>2)
                {
                    // The bond is lowered only when there is no negative neighbour, but the
                    // nitrogen becomes +1 either way.
                    var neginc = chargedLinks.Any();
                    if (!neginc)
                        foreach (var link in priorityLinks)
                        {
                            if (link.ToAtom.Charge == Charges.Minus1)
                                continue;
                            var bond = link.Bond.DecrementBond();
                            if (bond == BondType.Dummy)
                            {
                                if (!AllowDisconectAtoms)
                                    continue;
                                atom.DisconnectBoth(link.ToAtom);
                                break;
                            }
                            else
                             decrementedLink = link;
                            atom.SetBond(link.ToAtom, bond);
                            break;
                        }

                }
                else if (!(!atom.Aromatic && atom.Charge.IsNeutral() && atomInfo.CovalentBonds == 4 && atom.Links.Count==2 && atom.Links.Any(x => x.Bond == BondType.Triple)))
                {
                    // Otherwise, only a neutral, non-aromatic, two-link nitrogen with a triple
                    // bond gets through; it gets +1 with no bond change.
                    return false;
                }
            }
            if (DecrementHydrogens && decrementedLink != null)
            {
                // The atom still has its original charge here, so hydrogens are removed only for a
                // nitrogen that started neutral, never in the +1 branch.
                if (atom.Charge == Charges.Neutral && decrementedLink.ToAtom.HydrogensImplicit > 0)
                    decrementedLink.ToAtom.HydrogensImplicit--;
                if (atom.Charge == Charges.Neutral && atom.HydrogensImplicit > 0)
                    atom.HydrogensImplicit -= 1;
            }
            // Charges are set last so that the neutral checks above see the atom's original
            // charge.
            atom.Charge = Charges.Plus1;
            if (decrementedLink != null)
                decrementedLink.ToAtom.Charge= Charges.Minus1;

            return true;
        }
        public override void Modify(IEditableAtomsGraph container)
        {
            // Atoms are changed in place during the walk, so an atom analysed later sees any
            // charges and bonds already changed on it.
            foreach (var atom in container)
            {

                AtomInfo atomInfo;
                if (AnalyseAtom(atom, out atomInfo))
                    DefineNitrogenCharges(atom, atomInfo);
            }
        }
        public override string Description()
        {
            return "Transforms Nitrogen V5 to V4+";
        }
        public bool Modify(AtomAdjacent atom)
        {
            AtomInfo atomInfo;
            // DefineNitrogenCharges runs only for atoms that AnalyseAtom accepts. The result tells
            // whether the atom was made +1.
            return AnalyseAtom(atom, out atomInfo) && DefineNitrogenCharges(atom, atomInfo);
        }
        static readonly BondType[] BondTypes = { BondType.Single, BondType.Double, BondType.Triple };
    }
}
