/*
 * Picks or lists Kekulé structures by turning each connected aromatic system into disjoint
 * double-bond pairs. A depth-first walk over aromatic bonds finds each system, and atoms the
 * Hückel analyzer flags are cut out of it with their bonds to aromatic neighbours set single. Each
 * system is then searched by backtracking for orderings in which consecutive atoms are bonded, and
 * Apply writes one such pairing onto a graph. Generate works on an aromatized clone and records
 * the SMILES of every cross product of per-system pairings. Kekulize applies the first pairing of
 * each system directly to the molecule it is given.
 */
namespace RENDALOR.MolGraph.RingModel.KekuleForms
{
    using Declarations;
    using Declarations.Extesions;
    using RingModel.HuckelRules;
    using SMILES;
    using SMILES.Parsable.ParseLibrary;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class ClassicKekuleFormsGenerator
    {
        #region Methods

        /// <summary>
        /// Recursive depth-first collection of every atom reachable through aromatic bonds; the
        /// atom is added before its links are followed, so the Contains check stops the walk from
        /// circling a ring.
        /// </summary>
        private void TraceAromaticSystemLANLAREL(IConnectedAtom atom, AtomGroup aromaticSystem)
        {
            aromaticSystem.Add(atom);
            foreach (IAtomLink link in atom.Links)
            {
                if (link.Bond != BondType.Aromatic)
                {
                    continue;
                }

                IConnectedAtom next = link.ToAtom;
                if (!aromaticSystem.Contains(next))
                {
                    this.TraceAromaticSystemLANLAREL(next, aromaticSystem);
                }
            }
        }

        /// <summary>
        /// Backtracking search for perfect matchings: path grows as (first, partner) pairs, so even
        /// and odd positions are double-bond partners, and a copy of path is stored whenever no
        /// atoms remain. With findAll false the first complete path ends the search and true
        /// travels up the stack; otherwise every matching is collected and false is returned. A
        /// plain six-membered ring yields its two alternating pairings, and an odd atom count
        /// yields none.
        /// </summary>
        private bool GetAlternationPathsForAromaticSystemLANLAREL(AtomGroup aromaticSystem, AtomGroupList combinations, bool findAll = true, AtomGroup path = null)
        {
            if (path == null)
            {
                path = new AtomGroup();
            }

            if (aromaticSystem.Count == 0)
            {
                combinations.Add(new AtomGroup(path));
                if (!findAll)
                {
                    return true;
                }
            }
            else
            {
                // The first atom still left must be paired now; if none of its bonded partners
                // remain, this branch records nothing.
                IConnectedAtom first = aromaticSystem.First(x => !path.Contains(x));
                path.Add(first);
                aromaticSystem.Remove(first);

                foreach (IAtomLink link in first.Links)
                {
                    IConnectedAtom partner = link.ToAtom;
                    if (aromaticSystem.Contains(partner) && AtomExt.GetLink(partner, first) != null)
                    {
                        path.Add(partner);
                        aromaticSystem.Remove(partner);

                        bool found = this.GetAlternationPathsForAromaticSystemLANLAREL(aromaticSystem, combinations, findAll, path);
                        if (!findAll && found)
                        {
                            return true;
                        }

                        // Undo the pair so the next partner is tried from the same state; re-added
                        // atoms go to the end of the list, which changes which atom First picks in
                        // later branches.
                        path.Remove(partner);
                        aromaticSystem.Add(partner);
                    }
                }

                path.Remove(first);
                aromaticSystem.Add(first);
            }

            return false;
        }

        /// <summary>
        /// Each system starts from an aromatic atom not yet in an earlier group. Flagged atoms are
        /// looked up across the whole molecule for every system, and their bonds are changed in the
        /// molecule passed in, so this call edits the caller's graph.
        /// </summary>
        private AtomGroupList TraceAllAromaticSystems(IEditableAtomsGraph molecule)
        {
            HuckelRuleRevised huckelRule = new HuckelRuleRevised(true);
            AtomGroupList aromaticSystems = new AtomGroupList();

            foreach (IEditableConnectedAtom atom in molecule.Where(x => ((IEditAtom)x).Aromatic))
            {
                if (aromaticSystems.Any(group => group.Contains(atom)))
                {
                    continue;
                }

                AtomGroup aromaticSystem = new AtomGroup();
                this.TraceAromaticSystemLANLAREL(atom, aromaticSystem);

                List<IEditableConnectedAtom> atomsWithSingleBonds = molecule.Where(x => huckelRule.AromaticAtomWithSingleBonds(x)).ToList();
                foreach (IEditableConnectedAtom singleBonded in atomsWithSingleBonds)
                {
                    aromaticSystem.Remove(singleBonded);
                    foreach (IEditableAtomLink link in singleBonded.Links)
                    {
                        IEditableConnectedAtom neighbour = link.ToAtom;
                        if (((IEditAtom)neighbour).Aromatic)
                        {
                            molecule.SetBond(neighbour, singleBonded, BondType.Single);
                        }
                    }
                }

                aromaticSystems.Add(aromaticSystem);
            }

            return aromaticSystems;
        }

        private AtomGroupList GetAlternationPathsForAromaticSystem(AtomGroup aromaticSystem, bool findAll = true)
        {
            AtomGroupList combinations = new AtomGroupList();
            // The search removes and re-adds atoms, so it runs on a copy and leaves the caller's
            // group and its order untouched.
            AtomGroup system = new AtomGroup(aromaticSystem);
            this.GetAlternationPathsForAromaticSystemLANLAREL(system, combinations, findAll, null);
            return combinations;
        }

        /// <summary>
        /// Returns one list of pairings per system in the order of aromaticSystems, or null as soon
        /// as any system has no pairing.
        /// </summary>
        private List<AtomGroupList> GetAlternationPathsForAllSystems(AtomGroupList aromaticSystems, bool findAll = true)
        {
            List<AtomGroupList> allCombinations = new List<AtomGroupList>();
            for (int i = 0; i < aromaticSystems.Count; i++)
            {
                AtomGroupList combinations = this.GetAlternationPathsForAromaticSystem(aromaticSystems[i], findAll);
                if (combinations.Count == 0)
                {
                    return null;
                }

                allCombinations.Add(combinations);
            }

            return allCombinations;
        }

        /// <summary>
        /// Each consecutive pair becomes a double bond on both directed links, and every bond from
        /// either partner to another atom of the same system is set single. That overwriting lets
        /// MakeCombinations apply pairings one after another to the same graph. Atoms are looked up
        /// by Number, so any graph with the same numbering works. With an odd count the last atom
        /// is ignored by the integer division.
        /// </summary>
        private void Apply(AtomGroup aromaticSystem, AtomGroup combination, IEditableAtomsGraph molecule)
        {
            for (int i = 0; i < combination.Count / 2; i++)
            {
                int index = i * 2;
                int fromId = combination[index].Number;
                int toId = combination[index + 1].Number;

                IEditableConnectedAtom fromAtom = molecule.FirstOrDefault(x => x.Number == fromId);
                IEditableConnectedAtom toAtom = molecule.FirstOrDefault(x => x.Number == toId);

                AtomExt.GetLink(fromAtom, toAtom).SetBond(BondType.Double);
                AtomExt.GetLink(toAtom, fromAtom).SetBond(BondType.Double);

                foreach (IConnectedAtom atom in aromaticSystem)
                {
                    if (atom.Number == fromId || atom.Number == toId)
                    {
                        continue;
                    }

                    IEditableConnectedAtom other = molecule.FirstOrDefault(x => x.Number == atom.Number);

                    if (fromAtom.Links.Any(link => link.ToAtom.Number == atom.Number))
                    {
                        AtomExt.GetLink(fromAtom, other).SetBond(BondType.Single);
                        AtomExt.GetLink(other, fromAtom).SetBond(BondType.Single);
                    }

                    if (toAtom.Links.Any(link => link.ToAtom.Number == atom.Number))
                    {
                        AtomExt.GetLink(toAtom, other).SetBond(BondType.Single);
                        AtomExt.GetLink(other, toAtom).SetBond(BondType.Single);
                    }
                }
            }
        }

        /// <summary>
        /// Builds the cross product by recursing from the last system down to index -1. There the
        /// assigned molecule is cloned, aromatic flags are cleared on the clone only, and its
        /// SMILES is recorded. Systems with 2 and 3 pairings give 6 strings, and duplicates are
        /// kept.
        /// </summary>
        private void MakeCombinations(int forSystem, IReadOnlyList<AtomGroupList> combinations, AtomGroupList allAromaticSystems, IEditableAtomsGraph molecule, List<string> kekuleForms)
        {
            if (forSystem < 0)
            {
                IEditableAtomsGraph form = molecule.Clone();
                foreach (IEditableConnectedAtom atom in form)
                {
                    ((IEditAtom)atom).Aromatic = false;
                }

                kekuleForms.Add(form.SMILES);
                return;
            }

            AtomGroupList systemCombinations = combinations[forSystem];
            for (int i = 0; i < systemCombinations.Count; i++)
            {
                this.Apply(allAromaticSystems[forSystem], systemCombinations[i], molecule);
                this.MakeCombinations(forSystem - 1, combinations, allAromaticSystems, molecule, kekuleForms);
            }
        }

        /// <summary>
        /// The input is cloned before it is aromatized, so the caller's bonds stay as they were;
        /// null means some system had no pairing.
        /// </summary>
        private IList<string> Generate(IAtomsGraph<IConnectedAtom> molecule)
        {
            IEditableAtomsGraph editable = molecule.Clone();
            FactoryRingModel.AlternativeRingModel(true).Aromatize(editable);

            AtomGroupList aromaticSystems = this.TraceAllAromaticSystems(editable);
            List<AtomGroupList> combinations = this.GetAlternationPathsForAllSystems(aromaticSystems, true);
            if (combinations == null)
            {
                return null;
            }

            List<string> kekuleForms = new List<string>();
            this.MakeCombinations(combinations.Count - 1, combinations, aromaticSystems, editable, kekuleForms);
            return kekuleForms;
        }

        public IReadOnlyList<IEditableAtomsGraph> GetAllKekuleForms(IAtomsGraph<IConnectedAtom> molecule)
        {
            IList<string> smilesForms = this.Generate(molecule);
            if (smilesForms == null)
            {
                return new List<IEditableAtomsGraph>();
            }

            SmilesParser parser = new SmilesParser(new SMILESLibrary(), SmilesInitializer.Legacy());
            return smilesForms.Select(smiles => parser.ParseMolecule(smiles)).ToList();
        }

        public IList<string> GetAllKekuleSmiles(Molecule molecule)
        {
            return this.Generate(molecule);
        }

        /// <summary>
        /// Works in place without aromatizing first, so it relies on the aromatic flags and bonds
        /// already set. If some system has no pairing it returns before any double bond is written,
        /// though tracing may already have set some bonds single.
        /// </summary>
        public void Kekulize(Molecule molecule)
        {
            AtomGroupList aromaticSystems = this.TraceAllAromaticSystems(molecule);
            List<AtomGroupList> combinations = this.GetAlternationPathsForAllSystems(aromaticSystems, false);
            if (combinations == null)
            {
                return;
            }

            for (int i = 0; i < aromaticSystems.Count; i++)
            {
                AtomGroup combination = combinations[i][0];
                this.Apply(aromaticSystems[i], combination, molecule);
            }

            foreach (IEditableConnectedAtom atom in molecule)
            {
                ((IEditAtom)atom).Aromatic = false;
            }
        }

        #endregion

        /// <summary>
        /// In a pairing, positions 2k and 2k+1 form one double bond.
        /// </summary>
        private class AtomGroup : List<IConnectedAtom>
        {
            public AtomGroup()
            {
            }

            public AtomGroup(IEnumerable<IConnectedAtom> atoms) : base(atoms)
            {
            }
        }

        private class AtomGroupList : List<AtomGroup>
        {
        }
    }
}
