/*
 * Enumerates Kekulé forms by backtracking over a connectivity table built from the molecule's
 * aromatic atoms. GenerateKekuleForms clones the input and fills the table while aromatic flags
 * are still set, then turns aromatic bonds single, so that order must hold. The search gives each
 * table row one unused partner atom. At full depth BuildSolution marks those pairs double on a
 * copy and keys it by SMILES, which drops duplicates. State lives in fields that each public call
 * resets, so one instance serves one call at a time.
 */
namespace RENDALOR.MolGraph.RingModel.KekuleForms
{
    using AtomValidation;
    using Declarations;
    using Declarations.Extesions;
    using RingModel.HuckelRules;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;

    /// <summary>
    /// From is an atom number, ToAtoms its candidate partner numbers, and SelectedTo the partner
    /// chosen on the current search path, reset to -1 on backtracking.
    /// </summary>
    public class AtomNeighbour
    {
        public int From { get; set; }

        public List<int> ToAtoms { get; set; }

        public int SelectedTo { get; set; }
    }

    public class KekuleFormsGenerator : IKekuleFormGenerator
    {
        [SuppressMessage("Minor Code Smell", "S1450:Private fields only used as local variables in methods should become local variables", Justification = "Debug")]
        private int counter = 0;
        [SuppressMessage("Minor Code Smell", "S1450:Private fields only used as local variables in methods should become local variables", Justification = "Debug")]
        private int falseHits = 0;

        private List<AtomNeighbour> connectivity = new List<AtomNeighbour>();
        private IHuckelAnalyzer huckelRule;

        private IEditableAtomsGraph m_molecule;

        private Dictionary<string, Molecule> kekuleForms;
        private int maxNumberOfKekuleForms;

        #region Methods

        /// <summary>
        /// Starting atoms are the aromatic atoms the Hückel analyzer does not flag; visited and
        /// marked are shared across all starts, so each atom gets at most one row.
        /// </summary>
        private void GetConnectivityInformation(IAtomsGraph<IConnectedAtom> molecule)
        {
            var aromaticAtomsWithSingleBonds = molecule.Where(atom => this.huckelRule.AromaticAtomWithSingleBonds(atom)).ToList();
            var aromaticAtomsToInspect = molecule.Where(atom => atom.Aromatic && !aromaticAtomsWithSingleBonds.Contains(atom)).ToList();

            if (aromaticAtomsToInspect.Count == 0)
            {
                return;
            }

            HashSet<IConnectedAtom> visited = new HashSet<IConnectedAtom>();
            HashSet<IConnectedAtom> marked = new HashSet<IConnectedAtom>();
            for (int i = 0; i < aromaticAtomsToInspect.Count; i++)
            {
                this.GenerateConnectivityTableLANLAREL(aromaticAtomsToInspect[i], visited, marked);
            }
        }

        /// <summary>
        /// Adds a row unless node was already visited or touches a marked atom; candidates are
        /// aromatic, unmarked, unflagged neighbours. allNeighbours is a deferred query, so ToAtoms
        /// captures it once while the loop below re-evaluates it against marked as recursion grows
        /// that set.
        /// </summary>
        private void GenerateConnectivityTableLANLAREL(IConnectedAtom node, HashSet<IConnectedAtom> visited, HashSet<IConnectedAtom> marked)
        {
            if (visited.Contains(node))
            {
                return;
            }

            visited.Add(node);
            marked.Add(node);

            // stop if any link is already marked - I do not want to modify this graph part.
            if (node.Links.Any(link => marked.Contains(link.ToAtom)))
            {
                return;
            }

            var allNeighbours = node.Links.Select(link => link.ToAtom).Where(atom => atom.Aromatic && !marked.Contains(atom));

            AtomNeighbour atomNeighbour = new AtomNeighbour
            {
                From = node.Number,
                ToAtoms = allNeighbours.Where(atom => !this.huckelRule.AromaticAtomWithSingleBonds(atom))
                .Select(x => x.Number)
                .ToList()
            };

            this.connectivity.Add(atomNeighbour);

            // stop if any link is visited and not marked - this link already represents fixed part of the kekule form.
            foreach (IConnectedAtom neighbourAtom in allNeighbours)
            {
                if (neighbourAtom.Links.Any(link => visited.Contains(link.ToAtom) && !marked.Contains(link.ToAtom)))
                {
                    return;
                }

                IEnumerable<IConnectedAtom> neighbours;
                if (marked.Contains(neighbourAtom))
                {
                }
                else
                {
                    neighbours = neighbourAtom.Links
                        .Select(link => link.ToAtom)
                        .Where(atom => atom.Aromatic && !visited.Contains(atom));

                    foreach (IConnectedAtom newNode in neighbours)
                    {
                        if (marked.Contains(newNode))
                        {
                        }
                        else this.GenerateConnectivityTableLANLAREL(newNode, visited, marked);
                    }
                }
            }
        }

        /// <summary>
        /// Afterwards a solution only has to add double bonds.
        /// </summary>
        private void ConvertAllAromaticBondsToSingleOnes(IEditableAtomsGraph molecule)
        {
            foreach (var atom in molecule.Where(member => ((IEditAtom)member).Aromatic))
            {
                ((IEditAtom)atom).Aromatic = false;
                foreach (var link in atom.Links)
                {
                    if (((IAtomLink)link).Bond == BondType.Aromatic)
                        link.SetBond(BondType.Single);
                }
            }
        }

        private void GenerateKekuleForms(IAtomsGraph<IConnectedAtom> molecule)
        {
            m_molecule = molecule.Clone();
            this.connectivity.Clear();
            this.kekuleForms.Clear();
            this.GetConnectivityInformation(m_molecule);
            this.ConvertAllAromaticBondsToSingleOnes(m_molecule);

            // used is indexed by atom number, which is 1-based here (BuildSolution reads Number -
            // 1), hence the extra slot.
            int[] used = new int[m_molecule.Count + 1];
            this.LANLAREL(0, used);
        }

        /// <summary>
        /// Once the cap is reached nothing more is stored, but the search keeps running. Implicit
        /// qualifiers are defined and Cannonic is called before the SMILES is used as the key, and
        /// only the first molecule per SMILES is kept.
        /// </summary>
        private void BuildSolution()
        {
            if (kekuleForms.Count >= this.maxNumberOfKekuleForms)
            {
                return;
            }

            Molecule solution = (Molecule)m_molecule.Clone();

            counter++;

            foreach (var atom in connectivity)
            {
                if (atom.SelectedTo == -1)
                {
                    return;
                }

                solution[atom.From - 1].SetBond(solution[atom.SelectedTo - 1], BondType.Double);
            }

            solution.DefineImplicitQualifiers(FactoryAtomConfig.GetDefaultDefineAtom());
            solution.Cannonic();

            if (!this.kekuleForms.ContainsKey(solution.SMILES))
            {
                this.kekuleForms.Add(solution.SMILES, solution);
            }
        }

        /// <summary>
        /// Row depth takes each candidate not yet in used, recurses to the next row, then undoes
        /// the choice; only partners are marked in used, not From atoms. With an empty table
        /// BuildSolution runs once and yields the molecule with every aromatic bond made single.
        /// </summary>
        private void LANLAREL(int depth, int[] used)
        {
            if (depth >= this.connectivity.Count)
            {
                this.BuildSolution();
                return;
            }

            var currAtom = this.connectivity[depth];
            for (int i = 0; i < currAtom.ToAtoms.Count; i++)
            {
                int neighbour = currAtom.ToAtoms[i];
                if (used[neighbour] == 0)
                {
                    used[neighbour] = 1;
                    currAtom.SelectedTo = neighbour;

                    this.LANLAREL(depth + 1, used);
                    currAtom.SelectedTo = -1;
                    used[neighbour] = 0;
                }
                else
                {
                    this.falseHits++;
                }
            }
        }

        /// <summary>
        /// Every call regenerates the forms and discards earlier results; strings come in
        /// dictionary order.
        /// </summary>
        public IList<string> GetAllKekuleSmiles(IAtomsGraph<IConnectedAtom> molecule)
        {
            List<string> forms = new List<string>();
            this.GenerateKekuleForms(molecule);
            foreach (var kvp in kekuleForms)
                forms.Add(kvp.Key);
            return forms;
        }

        public IList<IAtomsGraph<IConnectedAtom>> GetAllKekuleForms(IAtomsGraph<IConnectedAtom> molecule)
        {
            List<IAtomsGraph<IConnectedAtom>> forms = new List<IAtomsGraph<IConnectedAtom>>();
            this.GenerateKekuleForms(molecule);
            foreach (var kvp in kekuleForms)
                forms.Add(kvp.Value);
            return forms;
        }

        #endregion

        /// <summary>
        /// MaxNumberOfKekuleForms caps stored forms at 1000 by default.
        /// </summary>
        public KekuleFormsGenerator(IHuckelAnalyzer huckelRules, int MaxNumberOfKekuleForms = 1000)
        {
            this.huckelRule = huckelRules;
            this.kekuleForms = new Dictionary<string, Molecule>();
            this.maxNumberOfKekuleForms = MaxNumberOfKekuleForms;
        }
    }
}
