using RENDALOR.MolGraph.Algorithms.RingPerception;
using RENDALOR.MolGraph.Calculators;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.Extesions;
using RENDALOR.MolGraph.Declarations.Search;
using RENDALOR.MolGraph.Extensions;
using RENDALOR.MolGraph.RingModel;
using RENDALOR.MolGraph.SMILES;
using RENDALOR.MolGraph.Smart;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace RENDALOR.MolGraph.Facades
{
    /// <summary>
    /// Provides functions useful in determining various properties of a molecule.
    /// </summary>
    public class MoleculeAnalyser
    {
        /// <summary>
        /// Any two bonds that IsSingle, IsDouble or IsTriple all accept count as the same type,
        /// whatever their exact variant. Other bonds must be equal.
        /// </summary>
        private static bool BondsAreOfSimilarType(BondType bond1, BondType bond2)
        {
            if ((bond1.IsSingle() && bond2.IsSingle()) ||
                (bond1.IsDouble() && bond2.IsDouble()) ||
                (bond1.IsTriple() && bond2.IsTriple()))
                return true;

            return bond1 == bond2;
        }

        /// <summary>
        /// This is a recursive depth-first walk, so its depth grows with the size of the aromatic
        /// system. Visited stops it from going round rings forever.
        /// </summary>
        private static void FindAromaticSystem(IConnectedAtom start, ISet<IConnectedAtom> visited, ICollection<IConnectedAtom> aromaticSystem)
        {
            if (!start.Aromatic)
                return;

            aromaticSystem.Add(start);
            visited.Add(start);

            foreach (var link in start.Links)
            {
                var next = link.ToAtom;

                // A neighbour joins the system only if it is aromatic and the bond to it is
                // aromatic. Aromatic atoms joined by any other bond end up in separate systems.
                if (next.Aromatic && start.GetLink(next)?.Bond == BondType.Aromatic && !visited.Contains(next))
                    FindAromaticSystem(next, visited, aromaticSystem);
            }
        }

        /// <summary>
        /// Counts bonds in molecule but finds just those bonds that are of a specific type.
        /// </summary>
        /// <param name="molecule">A molecule to analyze.</param>
        /// <param name="bond">Type of bond that will be counted. If it has BondType.All value, than all bonds will be counted in.</param>
        /// <returns>Number of bonds of a specified type in molecule.</returns>
        /// <example>
        /// MoleculeAnalyser.GetBondsCount(molecule1, BondType.Double) == 3
        /// </example>
        public static int GetBondsCount(IEditableAtomsGraph molecule, BondType bond = BondType.All)
        {
            // With zero or one atom there can be no bond, so the walk is skipped.
            if (molecule.Count <= 1)
                return 0;

            var bondsCount = 0;
            // Indexing by Number - 1 requires atom numbers to run from 1 to Count. Any other
            // number is out of range.
            var visited = new bool[molecule.Count];
            var queue = new Stack<IConnectedAtom>();
            var foundAtoms = new HashSet<int>();

            // Each pass walks one connected fragment, so disconnected molecules are fully counted.
            while (foundAtoms.Count != molecule.Count)
            {
                var start = FindStartAtom(molecule, foundAtoms);

                queue.Push(start);

                // A bond is counted from whichever end is popped first; its other end is still
                // unvisited at that point. Because this is a stack, a duplicate entry sits below
                // everything its first pop pushed. By the time it is popped again all its
                // neighbours are visited, so no bond is counted twice.
                while (queue.Count > 0)
                {
                    var current = queue.Pop();
                    visited[current.Number - 1] = true;
                    foundAtoms.Add(current.Number);

                    foreach (var link in current.Links)
                    {
                        var next = link.ToAtom;

                        if (visited[next.Number - 1])
                            continue;

                        // BondType.All counts every bond. Otherwise BondsAreOfSimilarType decides,
                        // so asking for Double also counts any other double variant.
                        if (bond == BondType.All || BondsAreOfSimilarType(link.Bond, bond))
                        {
                            bondsCount++;
                        }

                        // The neighbour is pushed even when the bond type doesn't match, so the
                        // walk still reaches the whole fragment.
                        queue.Push(next);
                    }
                }
            }

            return bondsCount;
        }

        /// <summary>
        /// This is called only while some atom is still unreached, so it always finds one.
        /// </summary>
        private static IConnectedAtom FindStartAtom(IEditableAtomsGraph molecule, ICollection<int> visited)
        {
            return molecule.FirstOrDefault(x => !visited.Contains(x.Number));
        }

        /// <summary>
        /// Finds all rings in a molecule.
        /// </summary>
        /// <param name="molecule">A molecule to find the rings in it.</param>
        /// <returns>Rings found in a molecule.</returns>
        public static IReadOnlyList<Ring> GetRings(IAtomsGraph<IConnectedAtom> molecule)
        {
            return MinimumCycleBasis.GetRings(molecule);
        }

        /// <summary>
        /// Finds rings in a molecule based on a specific set of rules.
        /// </summary>
        /// <param name="molecule">A molecule to find rings in it.</param>
        /// <param name="ringOptions">Capture options for rings.</param>
        /// <param name="ringSize">Size of the ring. If it is 0, any size will be accepted.</param>
        /// <returns>Rings found in a molecule that correspond to a given criteria.</returns>
        public static IReadOnlyList<Ring> FilterRings(IAtomsGraph<IConnectedAtom> molecule, RingCaptureOptions ringOptions = RingCaptureOptions.Any, uint ringSize = 0)
        {
            // A null molecule gives null, not an empty list. CountRings on a null molecule
            // therefore throws.
            if (molecule == null)
                return null;

            var rings = GetRings(molecule);

            return FilterRings(rings, ringOptions, ringSize);
        }

        /// <summary>
        /// Filters rings based on a specific set of rules.
        /// </summary>
        /// <param name="rings">A collection of rings that will be filtered.</param>
        /// <param name="ringOptions">Capture options for rings.</param>
        /// <param name="ringSize">Size of the ring. If it is 0, any size will be accepted.</param>
        /// <returns>Filtered rings that correspond to a given criteria.</returns>
        public static IReadOnlyList<Ring> FilterRings(IReadOnlyList<Ring> rings, RingCaptureOptions ringOptions = RingCaptureOptions.Any, uint ringSize = 0)
        {
            IReadOnlyList<Ring> filteredRings;

            // A ringSize of 0 keeps every ring. Any other value must equal the ring's atom count.
            if (ringSize != 0)
                filteredRings = rings.Where(ring => ring.Count == ringSize).ToList();
            else
                filteredRings = rings;

            // If the options include Any, every other flag is ignored.
            if (ringOptions.HasFlag(RingCaptureOptions.Any))
            {
                return filteredRings;
            }

            var result = new List<Ring>();

            // Every set flag must pass for a ring to be kept, so the flags combine as AND.
            // Aromatic together with NonAromatic rejects every non-empty ring.
            foreach (var ring in filteredRings)
            {
                if (ringOptions.HasFlag(RingCaptureOptions.Aromatic))
                {
                    if (!ring.All(atom => atom.Aromatic))
                        continue;
                }

                if (ringOptions.HasFlag(RingCaptureOptions.NonAromatic))
                {
                    if (ring.Any(atom => atom.Aromatic))
                        continue;
                }

                if (ringOptions.HasFlag(RingCaptureOptions.Saturated))
                {
                    // Only bonds between two ring atoms are checked. An exocyclic double bond on a
                    // ring atom does not make the ring unsaturated.
                    if (ring.Any(atom => atom.Links.Any(link => ring.Contains(link.ToAtom) && !link.Bond.IsSingle())))
                        continue;
                }

                if (ringOptions.HasFlag(RingCaptureOptions.Unsaturated))
                {
                    if (!ring.Any(atom => atom.Links.Any(link => ring.Contains(link.ToAtom) && !link.Bond.IsSingle())))
                        continue;
                }

                if (ringOptions.HasFlag(RingCaptureOptions.SaturatedOrAromatic))
                {
                    // NotAtLeast1Saturated is true when no in-ring bond is other than single. The
                    // ring passes if that holds or if all its atoms are aromatic.
                    var notAtLeast1Saturated = !ring.Any(atom => atom.Links.Any(link => ring.Contains(link.ToAtom) && !link.Bond.IsSingle()));
                    var allAromatic = ring.All(atom => atom.Aromatic);

                    if (!(notAtLeast1Saturated || allAromatic))
                        continue;
                }

                if (ringOptions.HasFlag(RingCaptureOptions.CarbonOnly))
                {
                    if (ring.Any(atom => atom.Element != ChemicalElement.C))
                        continue;
                }

                if (ringOptions.HasFlag(RingCaptureOptions.NitrogenContaining))
                {
                    // Keeps only rings with at least one nitrogen.
                    if (ring.All(atom => atom.Element != ChemicalElement.N))
                        continue;
                }

                if (ringOptions.HasFlag(RingCaptureOptions.HeteroatomContaining))
                {
                    // Keeps only rings with at least one atom other than carbon.
                    if (ring.All(atom => atom.Element == ChemicalElement.C))
                        continue;
                }

                result.Add(ring);
            }

            return result;
        }

        /// <summary>
        /// Counts atoms of a specified element in a molecule.
        /// </summary>
        /// <param name="element">An element to count it in a molecule.</param>
        /// <param name="molecule">A molecule to be analyzed.</param>
        /// <returns>Number of atoms with a given element in a molecule.</returns>
        public static int CountAtoms(ChemicalElement element, IAtomsGraph<IConnectedAtom> molecule)
        {
            var count = 0;

            foreach (var atom in molecule)
            {
                if (atom.Element == element)
                {
                    count++;
                }

                // For hydrogen, implicit hydrogens on every atom are added to the explicit H
                // atoms. Example: one carbon with 4 implicit H and no H atoms gives 4.
                if (element == ChemicalElement.H)
                {
                    count += atom.HydrogensImplicit;
                }
            }

            return count;
        }

        /// <summary>
        /// Counts fragments of a given smart search string in a molecule.
        /// </summary>
        /// <param name="smart">A smart string a see it in a molecule.</param>
        /// <param name="molecule">A molecule in which fragments will be counted.</param>
        /// <returns>Number of identical fragments in a molecule.</returns>
        public static int CountFragments(string smart, IAtomsGraph<IConnectedAtom> molecule)
        {
            return GetMappedFragents(smart, molecule).Count;
        }

        /// <summary>
        /// Counts rings in a molecule.
        /// </summary>
        /// <param name="molecule">A molecule to count rings in it.</param>
        /// <param name="ringOptions">Capture options for rings.</param>
        /// <param name="ringSize">Size of the ring. If it is 0, any size will be accepted.</param>
        /// <returns>Number of rings in a molecule.</returns>
        public static int CountRings(IAtomsGraph<IConnectedAtom> molecule, RingCaptureOptions ringOptions = RingCaptureOptions.Any, uint ringSize = 0)
        {
            return FilterRings(molecule, ringOptions, ringSize).Count;
        }

        /// <summary>
        /// Counts rings in a collection of rings.
        /// </summary>
        /// <param name="rings">A collection of rings that will be filtered.</param>
        /// <param name="ringOptions">Capture options for rings.</param>
        /// <param name="ringSize">Size of the ring. If it is 0, any size will be accepted.</param>
        /// <returns>Number of rings that correspond to a given criteria.</returns>
        public static int CountRings(IReadOnlyList<Ring> rings, RingCaptureOptions ringOptions = RingCaptureOptions.Any, uint ringSize = 0)
        {
            return FilterRings(rings, ringOptions, ringSize).Count;
        }

        /// <summary>
        /// Checks whether a molecule contains a fragment that is expressed as a smart search string. Searches for all instances of that fragment in a molecule.
        /// </summary>
        /// <param name="smart">A smart string to be searched in a molecule.</param>
        /// <param name="molecule">A molecule to be searched in.</param>
        /// <param name="useAromaticForm">Indicates whether a molecule will be treated in its Aromatic or Kekule form.</param>
        /// <returns>True, if a molecule contains a structure expressed as a smart string, false otherwise.</returns>
        public static bool Contains(string smart, IAtomsGraph<IConnectedAtom> molecule, bool useAromaticForm = true)
        {
            try
            {
                if (useAromaticForm)
                {
                    // The clone is aromatized, so the caller's molecule keeps its own bond form.
                    var clone = molecule.Clone();
                    FactoryRingModel.AlternativeRingModel(true).Aromatize(clone);
                    molecule = clone;
                }

                return SmartSearchWrapper.SmartMatch(smart, molecule, false);
            }
            catch (Declarations.Exceptions.SmartParseException e)
            {
                // invalid SMART syntax   
                Debug.WriteLine($"Smart Parser: Could not parse {smart} , Error: {e.Message}");
                return false;
            }
        }

        /// <summary>
        /// Checks whether a molecule contains a fragment that is expressed as a smart search string. Searches for all instances of that fragment in a molecule.
        /// </summary>
        /// <param name="smart">A smart string to be searched in a molecule.</param>
        /// <param name="smiles">A molecule given with its SMILES notation.</param>
        /// <param name="useAromaticForm">Indicates whether a molecule will be treated in its Aromatic or Kekule form.</param>
        /// <returns>True, if a molecule contains a structure expressed as a smart string, false otherwise.</returns>
        public static bool Contains(string smart, string smiles, bool useAromaticForm = true)
        {
            var parser = new SmilesParser(null, null);
            var mol = parser.ParseMolecule(smiles);

            return Contains(smart, mol, useAromaticForm);
        }

        /// <summary>
        /// Gives a collection of fragrament that correspond to a given smart string.
        /// </summary>
        /// <param name="smart">A smart string to be searched in molecules.</param>
        /// <param name="molecule">A molecule in which instances of a given smart string will be searched.</param>
        /// <returns>A collection of fragments of a molecule that corresponds to a given smart string.</returns>
        /// <example>
        /// MoleculeAnalyser.GetMappedFragents("c[OX2H]", hydorxyherbacetin).Count == 9
        /// </example>
        public static MappingsCollection GetMappedFragents(string smart, IAtomsGraph<IConnectedAtom> molecule)
        {
            // Unlike Contains, this does no aromatization, so the molecule is matched exactly as
            // given.
            return SmartSearchWrapper.SmartMap(smart, molecule, 1000, true, false);
        }

        /// <summary>
        /// Gives a collection of fragrament that correspond to a given smart string.
        /// </summary>
        /// <param name="smart">A smart string to be searched in molecules.</param>
        /// <param name="smiles">A molecule given with its SMILES notation.</param>
        /// <returns>A collection of fragments of a molecule that corresponds to a given smart string.</returns>
        public static MappingsCollection GetMappedFragents(string smart, string smiles)
        {
            var parser = new SmilesParser(null, null);
            var mol = parser.ParseMolecule(smiles);
            return GetMappedFragents(smart, mol);
        }

        /// <summary>
        /// Searches for all aromatic systems in a molecule.
        /// </summary>
        /// <param name="molecule">A molecule in which the aromatic systems will be searched in.</param>
        /// <returns>A collection aromatic systems of a molecule.</returns>
        public static List<List<IConnectedAtom>> FindAllAromaticSystems(IAtomsGraph<IConnectedAtom> molecule)
        {
            var result = new List<List<IConnectedAtom>>();
            var visited = new HashSet<IConnectedAtom>();

            foreach (var atom in molecule)
            {
                // An aromatic atom already placed in a system starts no new one. A molecule with
                // no aromatic atoms gives an empty list.
                if (atom.Aromatic && !result.Any(system => system.Any(x => x == atom)))
                {
                    // Each system gets a fresh visited set, since one system never needs another's
                    // marks.
                    visited.Clear();
                    var aromaticSystem = new List<IConnectedAtom>();

                    FindAromaticSystem(atom, visited, aromaticSystem);

                    result.Add(aromaticSystem);
                }
            }

            return result;
        }


        /// <summary>
        /// Finds all forms that a molecule can be written in its Kekule structure.
        /// </summary>
        /// <param name="smiles">A molecule given with its SMILES notation.</param>
        /// <returns>A collection of Kekule forms of a molecule.</returns>
        public static IList<IAtomsGraph<IConnectedAtom>> GetKekuleForms(string smiles)
        {
            var parser = new SmilesParser(null, null);
            return GetKekuleForms(parser.ParseMolecule(smiles));
        }

        /// <summary>
        /// Finds all forms that a molecule can be written in its Kekule structure.
        /// </summary>
        /// <param name="molecule">A molecule that will its Kekule forms be found.</param>
        /// <returns>A collection of Kekule forms of a molecule.</returns>
        public static IList<IAtomsGraph<IConnectedAtom>> GetKekuleForms(IAtomsGraph<IConnectedAtom> molecule)
        {
            return FactoryRingModel.Kekulizator().GetAllKekuleForms(molecule);
        }

        /// <summary>
        /// Calculates molecular mass of a given molecule.
        /// </summary>
        /// <param name="smiles">A molecule given with its SMILES notation.</param>
        /// <returns>Molecular mass of a molecule.</returns>
        public static double GetMolecularMass(string smiles)
        {
            var parser = new SmilesParser(null, null);
            return GetMolecularMass(parser.ParseMolecule(smiles));
        }

        /// <summary>
        /// Calculates molecular mass of a given molecule.
        /// </summary>
        /// <param name="molecule">A molecule which molecular mass we want to calculcate.</param>
        /// <returns>Molecular mass of a molecule.</returns>
        public static double GetMolecularMass(IAtomsGraph<IConnectedAtom> molecule)
        {
            return molecule.GetMolecularMass();
        }

        /// <summary>
        /// Calculates a tautomer stability score for a given molecule.
        /// </summary>
        /// <param name="molecule">A molecule which tautomer stability score will be calculated.</param>
        /// <returns>A tautomer stability score for a given molecule.</returns>
        public static int GetTautomerStabilityScore(IAtomsGraph<IConnectedAtom> molecule)
        {
            var calc = new TautomerStabilityCalculator(molecule);
            return calc.GetScore();
        }

        public static bool IsAromatic(string smiles)
        {
            var parser = new SmilesParser(null, null);
            return IsAromatic(parser.ParseMolecule(smiles));
        }

        public static bool IsAromatic(IAtomsGraph<IConnectedAtom> molecule)
        {
            // This relies on the Aromatic flags already set on the atoms. Nothing here aromatizes,
            // and a ring counts only if all its atoms are aromatic.
            return CountRings(molecule, RingCaptureOptions.Aromatic) > 0;
        }

        /// <summary>
        /// This is a breadth-first search confined to node1's fragment. When node1 equals node2 it
        /// returns true at once.
        /// </summary>
        public static bool PathExistsBetween(IConnectedAtom node1, IConnectedAtom node2)
        {
            var queue = new Queue<IConnectedAtom>();
            var visited = new HashSet<IConnectedAtom>();

            queue.Enqueue(node1);

            while (queue.Count > 0)
            {
                var current = queue.Dequeue();
                // Atoms are marked only when dequeued, so an atom may be queued more than once in
                // rings. Only unvisited atoms are queued, so the search still ends.
                visited.Add(current);

                if (current == node2)
                {
                    return true;
                }

                foreach (var link in current.Links)
                {
                    var next = link.ToAtom;

                    if (visited.Contains(next))
                        continue;

                    queue.Enqueue(next);
                }
            }

            return false;
        }
    }
}
