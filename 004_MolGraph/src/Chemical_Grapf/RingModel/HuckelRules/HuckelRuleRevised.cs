/*
 * Finds aromatic rings in a ring list using two Hückel-rule analysers that share the same outer
 * procedure. Each one scans the rings in repeated passes, tests every ring not yet flagged, sets
 * Ring.Aromatic on the ones that pass and collects their atoms, stopping after a pass that marks
 * nothing. HuckelRuleRevised adds up per-atom π-electron contributions from helper methods,
 * choosing a helper by whether the atom has an aromatic bond. It then applies the 4n+2 test plus
 * two fixed exceptions. HuckelRule instead classifies each atom by the bond codes it has to
 * accepted neighbours and by a valence library, then checks the totals in an Electrons tally.
 * GetAromaticRings in both classes only reads the flags that DefineAromaticRings leaves on the
 * rings.
 */
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.Extesions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RENDALOR.MolGraph.RingModel.HuckelRules
{
    using Ring = Algorithms.RingPerception.Ring;

    public partial class HuckelRuleRevised : IHuckelAnalyzer, ValenceModel.IAromaticAtomSingleBonds
    {
        /// <summary>
        /// When false, DefineAromaticRings drops five-membered rings from its working list before
        /// testing.
        /// </summary>
        private readonly bool _aromatizeFiveMemberedRings;

        /// <summary>
        /// Collects the distinct elements of the ring, so a ring of five C and one N yields a
        /// two-element set {C, N}.
        /// </summary>
        private HashSet<ChemicalElement> RingComposition(Ring ring)
        {
            HashSet<ChemicalElement> compo = new HashSet<ChemicalElement>();
            foreach (IConnectedAtom atom in ring)
            {
                compo.Add(atom.Element);
            }
            return compo;
        }

        /// <summary>
        /// Sums BondCode over the links whose neighbour lies in the same biconnected component as
        /// the atom; links leaving that component add nothing.
        /// </summary>
        private int BondCodeInRings(IConnectedAtom atom)
        {
            int set = 0;
            foreach (var linked_atom in atom.Links)
            {
                if (linked_atom.ToAtom.BiConnectedComponent == atom.BiConnectedComponent)
                {
                    set += linked_atom.Bond.BondCode();
                }
            }
            return set;
        }

        /// <summary>
        /// Exceptions that accept a ring failing 4n+2: a 17-membered ring with 19 electrons, or a
        /// 9-membered ring with 11 electrons, when at least three of its atoms are nitrogen.
        /// </summary>
        private bool IgnoreHuckel(Ring cycle, uint totalElectrons)
        {
            if (cycle.Count == 17 && totalElectrons == 19)
            {
                if (cycle.Count(x => x.Element == ChemicalElement.N) >= 3)
                {
                    return true;
                }
            }
            else if (cycle.Count == 9 && totalElectrons == 11)
            {
                if (cycle.Count(x => x.Element == ChemicalElement.N) >= 3)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Walks the prev chain up to the root, whose entry is null, and counts atoms with both
        /// ends included: root returns 1, a direct neighbour of root returns 2.
        /// </summary>
        private int GetDistanceToRoot(IConnectedAtom atom, IReadOnlyDictionary<IConnectedAtom, IConnectedAtom> prev)
        {
            int counter = 1;
            IConnectedAtom p = prev[atom];
            while (p != null)
            {
                counter++;
                p = prev[p];
            }
            return counter;
        }

        /// <summary>
        /// Depth-first search from atom that reports true when a walk returns to the start after
        /// visiting exactly ringSize atoms. For benzene with ringSize 6, the walk root→a→b→c→d→e
        /// finds root as a neighbour of e, and GetDistanceToRoot(e) is 6.
        /// </summary>
        private bool IsPartOfRingWithSizeN(IConnectedAtom atom, int ringSize)
        {
            List<IConnectedAtom> visited = new List<IConnectedAtom>();
            Stack<Tuple<IConnectedAtom, IConnectedAtom>> stack = new Stack<Tuple<IConnectedAtom, IConnectedAtom>>();
            Dictionary<IConnectedAtom, IConnectedAtom> prev = new Dictionary<IConnectedAtom, IConnectedAtom>() { { atom, null } };
            stack.Push(new Tuple<IConnectedAtom, IConnectedAtom>(null, atom));
            while (stack.Count > 0)
            {
                var next = stack.Pop();
                var current = next.Item2;
                var lastAtom = next.Item1;
                visited.Add(current);
                foreach (var edge in current.Links)
                {
                    var neighbor = edge.ToAtom;
                    // lastAtom != atom stops a neighbour of the root from closing a "ring" by
                    // stepping straight back over the bond it came along.
                    if (neighbor == atom && lastAtom != atom && GetDistanceToRoot(current, prev) == ringSize)
                    {
                        return true;
                    }
                    else if (!visited.Contains(neighbor))
                    {
                        stack.Push(new Tuple<IConnectedAtom, IConnectedAtom>(current, neighbor));
                        prev[neighbor] = current;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Estimates one atom's π-electron count from its in-component bond codes, subtracting 2
        /// for each cyclic bond; heteroatoms in specific bonding patterns return 4, and every
        /// unmatched case ends at return 0.
        /// </summary>
        private int PiElectronsinRing(IConnectedAtom atom)
        {
            switch (atom.Element)
            {
                case ChemicalElement.C:
                    int temporal = BondCodeInRings(atom) - (atom.CountCyclicBonds() * 2);
                    // A carbon whose result is 3 is counted as 2. For example, if its in-component
                    // codes sum to 7 over two cyclic bonds, 7 - 4 = 3 becomes 2.
                    if (temporal == 3)
                    {
                        temporal = 2;
                    }
                    return temporal;

                case ChemicalElement.N:
                    switch (atom.Links.Count)
                    {
                        case 2:
                            return BondCodeInRings(atom) - (atom.CountCyclicBonds() * 2);

                        // Three-linked nitrogen returns 4 either with two cyclic bonds whose
                        // integer-halved codes over all three links sum to exactly 2, or with
                        // three cyclic bonds and zero charge; any other case breaks to return 0.
                        case 3:
                            int num1 = atom.CountCyclicBonds();
                            if (num1 == 2)
                            {
                                if (atom.Links.Sum(x => x.Bond.BondCode() / 2) == 2)
                                {
                                    return 4;
                                }
                            }
                            else if (num1 == 3 && atom.Charge == Declarations.AtomQualifiers.Charges.Zero)
                            {
                                return 4;
                            }
                            break;
                        default:
                            return 0;
                    }
                    break;
                case ChemicalElement.O:
                case ChemicalElement.S:
                case ChemicalElement.Se:
                case ChemicalElement.Te:
                    // O, S, Se and Te need exactly two links, both cyclic; an in-component code
                    // sum of 4 or 6 then gives 4 and any other sum gives 0.
                    if (atom.Links.Count == 2)
                    {
                        if (atom.CountCyclicBonds() == 2)
                        {
                            int bondCode = BondCodeInRings(atom);
                            if (bondCode == 4 || bondCode == 6)
                                return 4;
                            else
                                return 0;
                        }
                    }
                    break;

                case ChemicalElement.B:
                    if (atom.Links.Count == 2)
                    {
                        if (atom.CountCyclicBonds() == 2)
                        {
                            if (BondCodeInRings(atom) == 6)
                            {
                                return 4;
                            }
                        }
                    }
                    break;

                // Arsenic is checked only on its in-component code sum, with no test on link count
                // or cyclic bonds.
                case ChemicalElement.As:
                    if (BondCodeInRings(atom) == 6)
                    {
                        return 4;
                    }
                    break;
                default:
                    break;
            }
            return 0;
        }

        /// <summary>
        /// Non-aromatic atoms return false. Otherwise the atom's contribution is added to a zero
        /// counter, and an even count returns true. An atom with no aromatic bond leaves the
        /// counter at 0, so it returns true.
        /// </summary>
        public bool AromaticAtomWithSingleBonds(IConnectedAtom atom)
        {
            if (!atom.Aromatic) return false;
            uint count = 0;
            GetAromaticAtomPiElectronContribution(atom, ref count);
            return (count % 2 == 0);
        }

        private bool GetAromaticAtomPiElectronContribution(IConnectedAtom atom, ref uint totalPiElectrons)
        {
            // The three-argument overload receives the atom's UsedCovalentBondsCode; when the atom
            // has no aromatic bond, nothing is added and the result is true.
            if (atom.Links.Any(x => atom.GetLink(x.ToAtom).Bond == BondType.Aromatic))
            {
                return GetAromaticAtomPiElectronContribution(atom, atom.UsedCovalentBondsCode(), ref totalPiElectrons);
            }
            return true;
        }

        /// <summary>
        /// The outer do-while repeats until a full pass marks no new ring, so a ring that fails
        /// early in a pass is tested again once rings marked later carry Aromatic = true. Rings
        /// already flagged on entry are skipped, and their atoms are not added to aromaticAtoms.
        /// </summary>
        public void DefineAromaticRings(IReadOnlyList<Ring> rings, out HashSet<IConnectedAtom> aromaticAtoms)
        {
            aromaticAtoms = new HashSet<IConnectedAtom>();
            if (!_aromatizeFiveMemberedRings)
            {
                // Only the local list is filtered, so a five-membered ring flagged aromatic before
                // the call is still returned by GetAromaticRings.
                rings = rings.Where(x => x.Count != 5)
                             .ToList();
            }
            bool macth;
            do
            {
                macth = false;
                foreach (Ring cycle in rings)
                {
                    if (cycle.Aromatic)
                        continue;

                    bool ringIsAromatic = false;
                    bool S0ver2 = true;
                    uint totalElectrons = 0;

                    HashSet<ChemicalElement> compo = RingComposition(cycle);
                    // Rings with no carbon at all are never tested and stay non-aromatic.
                    if (!compo.Contains(ChemicalElement.C))
                    {
                        continue;
                    }

                    // Each atom contributes through the aromatic-bond helper or the non-aromatic
                    // helper; the first false return rejects the whole ring.
                    foreach (IConnectedAtom atom in cycle)
                    {
                        if (atom.Links.Any(x => atom.GetLink(x.ToAtom).Bond == BondType.Aromatic))
                        {
                            if (!this.GetAromaticAtomPiElectronContribution(atom, ref totalElectrons))
                            {
                                S0ver2 = false;
                                break;
                            }
                        }
                        else
                        {
                            if (!this.GetNonAromaticAtomPiElectronContribution(atom, rings, cycle, ref totalElectrons))
                            {
                                S0ver2 = false;
                                break;
                            }
                        }
                    }

                    if (S0ver2)
                    {
                        // totalElectrons is unsigned, so totals of 0 or 1 wrap around and leave
                        // remainders of 2 and 3, failing the test. For 6 electrons, 4 % 4 = 0
                        // passes; for 8, 6 % 4 = 2 fails.
                        if (((totalElectrons - 2) % 4 == 0) || IgnoreHuckel(cycle, totalElectrons))
                        {
                            ringIsAromatic = true;
                            cycle.Aromatic = true;
                        }
                    }

                    if (ringIsAromatic)
                    {
                        macth = true;
                        cycle.Aromatic = true;
                        foreach (IConnectedAtom atom in cycle)
                        {
                            if (!aromaticAtoms.Contains(atom))
                            {
                                aromaticAtoms.Add(atom);
                            }
                        }
                    }
                }
            } while (macth);
        }

        /// <summary>
        /// The returned list holds every ring whose Aromatic flag is set after the call, including
        /// rings that were flagged before it.
        /// </summary>
        public IReadOnlyList<Ring> GetAromaticRings(IReadOnlyList<Ring> rings)
        {
            DefineAromaticRings(rings, out HashSet<IConnectedAtom> aromaticAtoms);
            return rings.Where(item => item.Aromatic).ToList();
        }

        /// <summary>
        /// Five-membered rings are tested unless false is passed.
        /// </summary>
        public HuckelRuleRevised(bool aromatizeFiveMemberedRings = true)
        {
            _aromatizeFiveMemberedRings = aromatizeFiveMemberedRings;
        }
    }


    public class HuckelRule : IHuckelAnalyzer
    {
        private bool _allowFiveMemberedRing;
        private readonly AtomValidation.IAtomValentStates valentLibrary;

        /// <summary>
        /// Rings need at least five atoms, or at least six when five-membered rings are disallowed,
        /// and every atom's element must be in ChemicalElementsConsts' aromatic set.
        /// </summary>
        private bool CanBeAromatic(Ring ring)
        {
            bool fittest = ring.Count > 4 && (_allowFiveMemberedRing || ring.Count > 5);
            if (fittest)
            {
                for (int i = 0; i < ring.Count; i++)
                {
                    if (!ChemicalElementsConsts.InAromaticSet(ring[i].Element))
                    {
                        return false;
                    }
                }
            }
            return fittest;
        }

        /// <summary>
        /// Per-ring tally: oneE counts one-electron atoms, twoE grows by 2 per two-electron atom,
        /// zeroE counts atoms giving none, and carbonExoCyclic, once set, stays set.
        /// </summary>
        private struct Electrons
        {
            public int oneE;
            public int twoE;
            public int zeroE;
            public bool carbonExoCyclic;

            public void AddOne()
            {
                oneE++;
            }

            public void AddTwo()
            {
                twoE += 2;
            }

            public void AddZero()
            {
                zeroE++;
            }

            public int AllElectrons()
            {
                return oneE + twoE;
            }

            public void SetExoCyclicCarbon(bool value)
            {
                carbonExoCyclic |= value;
            }
        }

        /// <summary>
        /// A ring passes only if no carbon has an exocyclic double bond, there are at most two
        /// two-electron atoms (twoE ≤ 4) and at most two zero-electron atoms, and the total is at
        /// least 6 and equal to 2 mod 4. For pyrrole, four carbons give oneE = 4 and N gives twoE =
        /// 2, so the total is 6 and the ring passes.
        /// </summary>
        private bool ValidHuckelRule(Electrons electrons)
        {
            return !electrons.carbonExoCyclic
                    && electrons.twoE <= 4
                    && electrons.zeroE <= 2
                    && electrons.AllElectrons() >= 6
                    && electrons.AllElectrons() % 4 == 2;
        }

        private int BondCodeInRings(IConnectedAtom atom)
        {
            int codeSetInRings = 0;
            foreach (var linked_atom in atom.Links)
            {
                if (linked_atom.ToAtom.BiConnectedComponent == atom.BiConnectedComponent)
                {
                    codeSetInRings += linked_atom.Bond.BondCode();
                }
            }
            return codeSetInRings;
        }

        /// <summary>
        /// Classifies each ring atom by its bonds to atoms in validNeigbours and by valentLibrary,
        /// then applies ValidHuckelRule to the resulting tally.
        /// </summary>
        private bool Satisfies(Ring ring, ICollection<IConnectedAtom> validNeigbours)
        {
            if (!this.CanBeAromatic(ring))
            {
                return false;
            }
            Electrons electronsState = new Electrons() { carbonExoCyclic = false };
            foreach (IConnectedAtom atom in ring)
            {
                // Valence in use counts bonds plus implicit hydrogens, and the valence-library
                // checks below are made against this value.
                int valencsUsed = atom.UsedCovalentBonds() + atom.HydrogensImplicit;
                int validBondSet = 0;
                // Bonds to atoms outside validNeigbours are not encoded; a double bond from a
                // carbon to such an atom sets carbonExoCyclic and fails the ring.
                foreach (var connectedAtom in atom.Links)
                {
                    if (validNeigbours.Contains(connectedAtom.ToAtom))
                    {
                        // Bond codes are packed as decimal digits: code 2 counts in the units, 3
                        // in the tens, 4 in the hundreds and 6 in the thousands. A code-4 bond
                        // plus two code-2 bonds therefore gives 102.
                        switch (connectedAtom.Bond.BondCode())
                        {
                            case 2:
                                validBondSet++;
                                break;
                            case 3:
                                validBondSet += 10;
                                break;
                            case 4:
                                validBondSet += 100;
                                break;
                            case 6:
                                validBondSet += 1000;
                                break;
                        }
                    }
                    else
                        electronsState.SetExoCyclicCarbon(atom.Element == ChemicalElement.C && connectedAtom.Bond == BondType.Double);
                }
                // Two or three code-2 bonds only give a two-electron atom when the library accepts
                // valencsUsed and valencsUsed + 2, and otherwise zero. The listed patterns with
                // code-3 or code-4 bonds give one electron when valencsUsed itself is accepted.
                switch (validBondSet)
                {
                    case 2:
                    case 3:
                        if (valentLibrary.HasValentStates(atom, valencsUsed, valencsUsed + 2))
                            electronsState.AddTwo();
                        else
                            electronsState.AddZero();
                        break;
                    case 20:
                    case 21:
                    case 30:
                    case 101:
                    case 102:
                        if (valentLibrary.HasValentStates(atom, valencsUsed))
                            electronsState.AddOne();
                        else
                            electronsState.AddZero();
                        break;
                    // Any other pattern, including a total of 0, gives one electron when
                    // valencsUsed - 1 and valencsUsed + 1 are accepted, and otherwise zero.
                    default:
                        if (valentLibrary.HasValentStates(atom, valencsUsed - 1, valencsUsed + 1))
                            electronsState.AddOne();
                        else
                            electronsState.AddZero();
                        break;
                }
            }
            return ValidHuckelRule(electronsState);
        }

        /// <summary>
        /// Same scheme as the revised class, but three-linked nitrogen returns 4 only in the
        /// two-cyclic-bond case, and only O and S are handled among the other heteroatoms.
        /// </summary>
        private int PiElectronsinRing(IConnectedAtom atom)
        {
            switch (atom.Element)
            {
                case ChemicalElement.C:
                    int temporal = BondCodeInRings(atom) - (atom.CountCyclicBonds() * 2);
                    if (temporal == 3)
                    {
                        temporal = 2;
                    }
                    return temporal;

                case ChemicalElement.N:
                    switch (atom.Links.Count)
                    {
                        case 2:
                            return BondCodeInRings(atom) - (atom.CountCyclicBonds() * 2);

                        case 3:
                            if (atom.CountCyclicBonds() == 2)
                            {
                                if (atom.Links.Sum(x => x.Bond.BondCode() / 2) == 2)
                                {
                                    return 4;
                                }
                            }
                            break;
                        default:
                            return 0;
                    }
                    break;
                case ChemicalElement.O:
                case ChemicalElement.S:
                    if (atom.Links.Count == 2)
                    {
                        if (atom.CountCyclicBonds() == 2)
                        {
                            int bondCode = BondCodeInRings(atom);
                            if (bondCode == 4 || bondCode == 6)
                                return 4;
                            else
                                return 0;
                        }
                    }
                    break;
                default:
                    break;
            }
            return 0;
        }

        public HuckelRule(AtomValidation.IAtomValentStates valentLibrary, bool aromatizeFiveMemberedRings = true)
        {
            this.valentLibrary = valentLibrary;
            _allowFiveMemberedRing = aromatizeFiveMemberedRings;
        }

        public bool Aromatize5MemRings => _allowFiveMemberedRing;

        /// <summary>
        /// True only when the atom's π estimate is exactly 4.
        /// </summary>
        public bool AromaticAtomWithSingleBonds(IConnectedAtom atom)
        {
            return this.PiElectronsinRing(atom) == 4;
        }

        /// <summary>
        /// The neighbours set persists across rings and passes, so atoms of rings already marked in
        /// this call stay accepted. A bond from a tested ring into such a ring then counts as
        /// in-ring rather than exocyclic.
        /// </summary>
        public void DefineAromaticRings(IReadOnlyList<Ring> rings, out HashSet<IConnectedAtom> aromaticAtoms)
        {
            aromaticAtoms = new HashSet<IConnectedAtom>();

            HashSet<IConnectedAtom> neighbours = new HashSet<IConnectedAtom>();
            bool macth;
            do
            {
                macth = false;
                foreach (Ring cycle in rings)
                {
                    if (cycle.Aromatic)
                        continue;

                    bool updated;
                    // The ring's own atoms are added before testing, so its internal bonds are
                    // encoded.
                    foreach (IConnectedAtom atom in cycle)
                    {
                        neighbours.Add(atom);
                    }
                    updated = Satisfies(cycle, neighbours);
                    if (updated)
                    {
                        cycle.Aromatic = true;
                        foreach (IConnectedAtom atom in cycle)
                        {
                            aromaticAtoms.Add(atom);
                        }
                        macth = true;
                    }
                    else
                    {
                        // After a failed test, only atoms belonging to no marked ring are
                        // withdrawn; shared atoms of aromatic rings remain accepted.
                        foreach (IConnectedAtom atom in cycle)
                        {
                            if (!aromaticAtoms.Contains(atom))
                                neighbours.Remove(atom);
                        }
                    }
                }
            } while (macth);
        }

        /// <summary>
        /// Like the revised version, this returns every ring flagged aromatic after
        /// DefineAromaticRings runs, discarding the atom set.
        /// </summary>
        public IReadOnlyList<Ring> GetAromaticRings(IReadOnlyList<Ring> rings)
        {
            DefineAromaticRings(rings, out HashSet<IConnectedAtom> aromaticAtoms);
            return (from item in rings
                    where item.Aromatic
                    select item)
                    .ToList();
        }
    }
}
