/*
 * Converts a molecule graph between aromatic and Kekulé ring forms. Aromatize finds rings, lets
 * the Hückel analyzer flag aromatic ones, and adds composite rings formed by Xor of ring pairs. It
 * then rejects input atoms flagged aromatic that no aromatic ring covers, marks aromatic bonds and
 * atoms, adjusts hydrogens, and sets bonds between separate aromatic rings back to single.
 * DeAromatize uses a Kekulé generator instead, and ToForm chooses between the two.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.Extesions;
using RENDALOR.MolGraph.Algorithms.RingPerception;
using RENDALOR.MolGraph.RingModel.HuckelRules;
using RENDALOR.MolGraph.RingModel.KekuleForms;
namespace RENDALOR.MolGraph.RingModel
{
    public class RingModelTransformer : IRingModelTransformer
    {
        private readonly IHuckelAnalyzer _huckelAnalzer;
        private readonly IRingFinder _ringFinder;

        private void MoveImplicitToExplicitHydrogens(IEditableConnectedAtom atom)
        {
            // Only atoms accepted by the PreserveExplicitHydrogen predicate get their implicit
            // hydrogen count copied into the explicit one. All other atoms keep their explicit
            // count.
            if (PreserveExplicitHydrogen.AAtomWSBondsPreserveHydrogen(atom))
            {
                atom.HydrogensExplicit = atom.HydrogensImplicit;
            }
        }

        private int AssignAlternation(IEditableConnectedAtom atom, IAtom parent, ref int depth, IDictionary<IEditableConnectedAtom, int> visited)
        {
            depth = depth + 1;
            visited.Add(atom, depth);

            foreach (var link in atom.Links)
            {
                if (visited.ContainsKey(link.ToAtom))
                    continue;

                switch (AssignAlternation(link.ToAtom, atom, ref depth, visited))
                {
                    case 0:
                        atom.SetBond(link.ToAtom, BondType.Double);
                        break;
                    case 1:
                        atom.SetBond(link.ToAtom, BondType.Aromatic);
                        break;
                    case 2:
                    case 3:
                        atom.SetBond(link.ToAtom, BondType.Single);
                        break;
                }
            }

            var dbond = 0;
            foreach (var link in atom.Links)
            {
                if (link.ToAtom == parent)
                    continue;

                if (visited[link.ToAtom] < visited[atom])
                    atom.SetBond(link.ToAtom, BondType.Single);

                dbond += link.Bond.BondCode() - 2;
            }

            return dbond;
        }

        public void DeAromatize(IEditableAtomsGraph mol)
        {
            // Ignores the injected ring finder and analyzer: a new ClassicKekuleFormsGenerator is
            // built on each call and given the graph cast to Molecule.
            var kekulizator = new ClassicKekuleFormsGenerator();
            kekulizator.Kekulize(mol as Molecule);
        }

        public void Aromatize(IEditableAtomsGraph mol)
        {
            // Materialised as a list so that composite rings can be appended below.
            var rings = _ringFinder.Rings(mol).ToList();
            HashSet<IConnectedAtom> ringAtom;

            // Sets each ring's Aromatic flag and fills ringAtom, which the check below uses as the
            // set of atoms allowed to be aromatic.
            _huckelAnalzer.DefineAromaticRings(rings, out ringAtom);

            IList<Ring> iCompositeAromaticRings;

            HashSet<IConnectedAtom> compositeAromaticAtoms;
            // Composite rings and their atoms are merged only when at least one composite
            // candidate turned out aromatic. The call also rewrites the Aromatic flag of the
            // five-membered rings inside rings.
            if (CheckForCompositeAromaticRings(rings, out iCompositeAromaticRings, out compositeAromaticAtoms))
            {
                rings.AddRange(iCompositeAromaticRings);
                ringAtom.UnionWith(compositeAromaticAtoms);
            }

            BiConnectedComponents.Define(mol);

            // Any atom already marked aromatic but missing from ringAtom stops the conversion with
            // a RingModelException. This happens before any bond or aromatic flag below is set.
            foreach (var atom in mol)
            {
                if (!atom.Aromatic || ringAtom.Contains(atom))
                    continue;
                var envirement = atom.ToDaylightSMILES();
                throw new RingModelException(atom.Number, envirement,mol.DayligthSMILES);
            }

            HashSet<IEditableConnectedAtom> aromaticatoms =
                new HashSet<IEditableConnectedAtom>();

            foreach (var ring in rings)
            {
                if (!ring.Aromatic)
                    continue;

                var edges = ring.Edges(true).Cast<IEditableAtomLink>().ToList(); 
                foreach (var link in edges)
                    link.SetBond(BondType.Aromatic);

                foreach (var link in edges)
                    link.SetBond(BondType.Aromatic);

                var atrings = ring.Cast<IEditableConnectedAtom>().ToList();

                foreach (var atom in atrings)
                {
                    aromaticatoms.Add(atom);
                    atom.Aromatic = true;
                }
                // Besides the ring edges, any link between two atoms of the same aromatic ring is
                // made aromatic. This covers a bond joining two ring members outside the ring's
                // edge list.
                foreach (var atom in atrings)
                    foreach (var link in atom.Links)
                    {

                        var to = link.ToAtom;
                    
                        if (ring.Contains(to ) && 
                            atom.GetLink(to).Bond != BondType.Aromatic)
                        {
                            link.SetBond(BondType.Aromatic);
                        }
                    }
            }

           
            
            foreach (var atom in ringAtom.Cast<IEditableConnectedAtom>())
            {
                MoveImplicitToExplicitHydrogens(atom);
            }

            // Runs last, once every aromatic flag is set, so it can tell which aromatic atoms
            // share an aromatic ring.
            SetSingleBonds(mol, rings);
        }

        /// <summary>
        /// Change between the different Ring forms
        /// </summary>
        /// <param name="mol">Molecule to changed</param>
        /// <param name="model">RingModel to use (Kekule/Aromatic)</param>
        public void ToForm(IEditableAtomsGraph mol, RingModels model)
        {
            // Any other RingModels value leaves the graph unchanged.
            switch (model)
            {
                case RingModels.Kekule:
                    DeAromatize(mol);
                    break;
                case RingModels.Aromatic:
                    Aromatize(mol);
                    break;
            }
        }

         /// <summary>
         /// Maps every atom of the graph to the aromatic rings that contain it, skipping
         /// non-aromatic rings. An atom where two aromatic rings are fused gets both rings; an atom
         /// in no aromatic ring gets an empty list.
         /// </summary>
         private IDictionary<IEditableConnectedAtom, ICollection<Ring>> InitAtomRings(
             IEditableAtomsGraph mol, IEnumerable<Ring> rings)
        {
            var atomRingSet = mol.ToDictionary(atom => atom, atom => (ICollection<Ring>)new List<Ring>());
            foreach (var ring in rings)
            {
                if (!ring.Aromatic)
                    continue;

                foreach (var atom in ring.Cast<IEditableConnectedAtom>())
                {
                    atomRingSet[atom].Add(ring);
                }
            }

            return atomRingSet;
        }

        /// <summary>
        /// Sets to single each link between two aromatic atoms that share no aromatic ring.
        /// Example: the bond joining the rings of biphenyl has disjoint ring lists at its two ends,
        /// so it becomes single, while a fusion bond in naphthalene has both rings at both ends and
        /// keeps its bond. The map is built only when the first aromatic atom is found.
        /// </summary>
        private void SetSingleBonds(IEditableAtomsGraph mol, ICollection<Ring> rings)
        {
            IDictionary<IEditableConnectedAtom, ICollection<Ring>> atomRingSet = null;

            foreach (var atom in mol)
            {
                if (!atom.Aromatic)
                    continue;

                atomRingSet = atomRingSet ?? InitAtomRings(mol, rings);

                foreach (var link in atom.Links)
                {
                    if (!link.ToAtom.Aromatic)
                        continue;

                    var ringSet = atomRingSet[atom];
                    var ringSet2 = atomRingSet[link.ToAtom];

                    var found = ringSet.Any(x => ringSet2.Contains(x));

                    if (!found)
                        link.SetBond(BondType.Single);
                }
            }
        }

        public RingModelTransformer(IRingFinder ringExtrator, IHuckelAnalyzer hanalyzer)
        {
            _huckelAnalzer = hanalyzer;
            _ringFinder = ringExtrator;
        }

        /// <summary>
        /// Sets each ring's flag to whether all its atoms lie in the rings of arListRing. A
        /// non-aromatic five-membered ring whose atoms all sit on aromatic rings becomes aromatic.
        /// The atom set is built once before the loop, so flags changed here do not feed back into
        /// it.
        /// </summary>
        private static void DefineFiveAromaticRingFromNegRings(IEnumerable<Ring> farR, IEnumerable<Ring> arListRing)
        {

            var atomAr = new HashSet<IConnectedAtom>(arListRing.SelectMany(x => x));

            foreach (var ring in farR)
            {
                ring.Aromatic = ring.All(a => atomAr.Contains(a));
            }
        }

        /// <summary>
        /// Base rings have 5, 6, 7 or 16 atoms, all of elements that CanBeAromatic. Each base ring
        /// is paired with every other such five-membered ring. Pairs in which both rings are
        /// already aromatic are skipped unless the base ring has 16 atoms.
        /// </summary>
        private bool CheckForCompositeAromaticRings(IList<Ring> rings, out IList<Ring> compositeAromaticRings, out HashSet<IConnectedAtom> aromaticAtoms)
        {
            int[] ringSizes = {5,6,7,16};
            var ringsSetBase = rings.Where(x => ringSizes.Contains(x.Count) && x.All(y => y.Element.CanBeAromatic())).ToList();

            var ringSet5 = rings.Where(x => x.Count == 5 && x.All(y => y.Element.CanBeAromatic())).ToList();

            DefineFiveAromaticRingFromNegRings(ringSet5, rings.Where(r => r.Aromatic));

            var ringList = new List<Ring>();

            foreach (var r1 in ringsSetBase)
            {
                foreach (var r2 in ringSet5)
                {
                    if (r1 == r2)
                        continue;

                    if (r1.Count != 16 && r1.Aromatic && r2.Aromatic)
                        continue;

                    var r3 = r1.Xor(r2);
                    // The ring returned by Xor is kept only if it is non-null and has at least 8
                    // atoms.
                    if (r3 == null || r3.Count < 8)
                        continue;
                    ringList.Add(r3);
                }
            }


            _huckelAnalzer.DefineAromaticRings(ringList, out aromaticAtoms);

            // Returns true when the analyzer finds any aromatic atom among the candidates. In that
            // case compositeAromaticRings holds only the aromatic candidates; when false, it is
            // null.
            var atomAr = aromaticAtoms.Count > 0;
            compositeAromaticRings = atomAr ? ringList.Where(x => x.Aromatic).ToList() : null;

            return atomAr;
        }
    }
}
