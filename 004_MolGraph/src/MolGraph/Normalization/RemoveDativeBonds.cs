/*
 * Collapses charge-separated covalent pairs. Where a charged atom is covalently linked to a
 * partner listed for it in _predefined, the bond is raised and both charges move toward zero.
 * Modify visits atoms in container order. It skips neutral atoms, elements passed to the
 * constructor, and charged atoms with no _predefined entry. Because charges change during the
 * walk, a partner already neutralized from the other side is not processed again.
 */
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.AtomQualifiers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RENDALOR.MolGraph.Normalization
{
    public class RemoveDativeBonds : ModifierBaseImplcs, IModifyAtomAdjacentContainer
    {
        readonly ChemicalElement[] _ignoreList = null;


        /// <summary>
        /// Treats two atoms as equal when their element and charge match, so the template Atom keys
        /// can be looked up with any graph atom. The hash uses the same two fields.
        /// </summary>
        class AtomChargeComparer : IEqualityComparer<IAtom>
        {
            public bool Equals(IAtom x, IAtom y)
            {
                return y != null && x != null && x.Element == y.Element && x.Charge == y.Charge;
            }

            public int GetHashCode(IAtom obj)
            {
                return ((int)obj.Element) * 100 + (int)obj.Charge;
            }
        }

        /// <summary>
        /// Maps each charged centre to the charged neighbour kinds it may merge with. For example,
        /// N+ pairs with N-, C- or O-, while Positive2 sulfur pairs with O- only.
        /// </summary>
        static readonly Dictionary<IAtom, HashSet<IAtom>> _predefined = new Dictionary<IAtom, HashSet<IAtom>>(new AtomChargeComparer())
        {
            {new Atom(ChemicalElement.NITROGEN){ Charge = Declarations.AtomQualifiers.Charges.Positive},
                new HashSet<IAtom>(new AtomChargeComparer())
                      {
                          new Atom(ChemicalElement.NITROGEN){ Charge = Declarations.AtomQualifiers.Charges.Negative},
                          new Atom(ChemicalElement.CARBON){ Charge = Declarations.AtomQualifiers.Charges.Negative},
                          new Atom(ChemicalElement.OXYGEN){ Charge = Declarations.AtomQualifiers.Charges.Negative},
                      }
            },
            {new Atom(ChemicalElement.CARBON){ Charge = Declarations.AtomQualifiers.Charges.Positive},
                new HashSet<IAtom>(new AtomChargeComparer())
                      {
                          new Atom(ChemicalElement.OXYGEN){ Charge = Declarations.AtomQualifiers.Charges.Negative},
                      }
            },
            {new Atom(ChemicalElement.SULFUR){ Charge = Declarations.AtomQualifiers.Charges.Positive},
                new HashSet<IAtom>(new AtomChargeComparer())
                      {
                          new Atom(ChemicalElement.NITROGEN){ Charge = Declarations.AtomQualifiers.Charges.Negative},
                          new Atom(ChemicalElement.OXYGEN){ Charge = Declarations.AtomQualifiers.Charges.Negative},
                      }
            },
            {new Atom(ChemicalElement.SULFUR){ Charge = Declarations.AtomQualifiers.Charges.Positive2},
                new HashSet<IAtom>(new AtomChargeComparer())
                      {
                          new Atom(ChemicalElement.OXYGEN){ Charge = Declarations.AtomQualifiers.Charges.Negative},
                      }
            },
            {new Atom(ChemicalElement.PHOSPHOR){ Charge = Declarations.AtomQualifiers.Charges.Positive},
                new HashSet<IAtom>(new AtomChargeComparer())
                      {
                          new Atom(ChemicalElement.OXYGEN){ Charge = Declarations.AtomQualifiers.Charges.Negative},
                          new Atom(ChemicalElement.CARBON){ Charge = Declarations.AtomQualifiers.Charges.Negative},
                      }
            }
        };


        private static int GetHashCode(ChemicalElement element, Declarations.AtomQualifiers.Charges charge) => ((int)element * 10) + (int)charge;


        /// <summary>
        /// Raises the link's bond with IncrementBond and stores it on the atom, then moves both
        /// charges with TowardsZero.
        /// </summary>
        private void DecrementChanrgeAndIncrementBond(IEditableConnectedAtom atom, IEditableAtomLink atomLink)
        {
            var newbond = atomLink.Bond.IncrementBond();
            atom.SetBond(atomLink.ToAtom, newbond);
            atom.Charge = atom.Charge.TowardsZero();
            atomLink.ToAtom.Charge = atomLink.ToAtom.Charge.TowardsZero();

        }


        /// <summary>
        /// With doIgnore false the ignore list is bypassed, but neutral atoms are still skipped.
        /// </summary>
        void RemoveAll(IEditableConnectedAtom atom, bool doIgnore=true)
        {
            if (doIgnore)
            {
                if (atom.Charge == Declarations.AtomQualifiers.Charges.Neutral || _ignoreList.Contains(atom.Element)) return;
            }
            else if (atom.Charge == Declarations.AtomQualifiers.Charges.Neutral) return;
            if (!_predefined.TryGetValue(atom, out HashSet<IAtom> eq))
                return;
            // Candidates are links to charged neighbours of an allowed kind, over a covalent bond
            // other than DoubleD. The query is lazy, so each filter runs inside the loop below,
            // after earlier merges have already changed charges. The eq set stays the one chosen
            // for the starting charge.
            var toRemove = atom.Links.Where(x =>
                                        x.ToAtom.Charge != Declarations.AtomQualifiers.Charges.Neutral
                                        && x.Bond.IsCovalent(true)
                                        && x.Bond != BondType.DoubleD && eq.Contains(x.ToAtom));

            if (toRemove != null)
            {
                foreach (var bond in toRemove)
                {
                    // Stops once the centre reaches Neutral. For example, a Positive2 sulfur with
                    // two O- neighbours can merge with both, while the loop ends as soon as
                    // TowardsZero brings the centre to Neutral.
                    if (atom.Charge == Declarations.AtomQualifiers.Charges.Neutral) break;
                    DecrementChanrgeAndIncrementBond(atom, bond);
                }
            }
        }

        /// <summary>
        /// Applies RemoveAll to each atom in sequence; passing false skips the constructor's
        /// element list.
        /// </summary>
        public void RemoveAllDataviBonds(IEnumerable<IEditableConnectedAtom> container, bool useIgnoreList = true)
        {
            foreach (var atom in container)
            {
                RemoveAll(atom, useIgnoreList);

            }
        }


        public override void Modify(IEditableAtomsGraph container)
        {
            RemoveAllDataviBonds(container);
        }

        public override string Description()
        {
            return "Increases bond, decreases charges between two charged atoms connected with covalent bond.";
        }


        /// <summary>
        /// Elements passed here are skipped by Modify. With no arguments the list is empty and
        /// every matching atom is processed.
        /// </summary>
        public RemoveDativeBonds(params ChemicalElement[] ignoreElements) : base("Bonds.Dative.Remove", 1)
        {
            _ignoreList = ignoreElements;
            
        }
    }
}
