/*
 * Builds ring perception objects and works on rings stored as atom lists in cycle order. Ring
 * treats neighbouring items, and the last and first item, as bonded, which Edges and Xor rely on.
 * RingNeigbourhood groups rings by their count of shared atoms. That grouping compares each ring's
 * BiConnectedComponent value, so that value must be set on the atoms first. Convert turns such a
 * grouping round.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.MolGraph.Algorithms.Data;
using RENDALOR.MolGraph.Algorithms.LANLAREL;
using RENDALOR.MolGraph.AtomQualifiers.Connectivity;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.Extesions;

namespace RENDALOR.MolGraph.Algorithms.RingPerception
{

    /// <summary>
    /// Each call makes a new object, and the ring info setter gets its own MinimumCycleBasis finder
    /// from RingFinder.
    /// </summary>
    public class FactoryRingPerception
    {

        public static IModifyAtomAdjacentContainer GetAtomRingInfoSetter()
        {
            return new AtomRingInfoSetter(RingFinder());
        }

        public static IModifyAtomAdjacentContainer GetBiconnectedComponentSetter()
        {
            return new BiConnectedComponents();
        }

        public static IRingFinder RingFinder()
        {
            return new MinimumCycleBasis();
        }
    }

    public static class RingNeigbourhood
    {
        /// <summary>
        /// Returns the set stored under the key, first storing an empty set there when the key is
        /// absent.
        /// </summary>
        static HashSet<Ring> InitDictionaryGet(Dictionary<int, HashSet<Ring>> container, int indx)
        {
            if (container.TryGetValue(indx, out var getting)) return getting;

            getting = new HashSet<Ring>();
            container.Add(indx, getting);
            return getting;

        }

        /// <summary>
        /// Inverts a key-to-rings map: {2: {A, B}, 0: {C}} gives {A: {2}, B: {2}, C: {0}}. Rings
        /// are keys by reference, since List does not override Equals. The first pass creates every
        /// entry so the second can index without checks.
        /// </summary>
        public static Dictionary<Ring, ICollection<int>> Convert(this Dictionary<int, HashSet<Ring>> pdictionary)
        {
            var dictionary = new Dictionary<Ring, ICollection<int>>();
            foreach (var i in pdictionary)
            {
                foreach (var j in i.Value)
                {
                    if (!dictionary.ContainsKey(j))
                        dictionary.Add(j, new HashSet<int>());
                }
            }

            foreach (var i in pdictionary)
            {
                foreach (var j in i.Value)
                {
                    dictionary[j].Add(i.Key);
                }
            }


            return dictionary;
        }
        /// <summary>
        /// Should sort it by common atoms number.
        /// If number of commond atoms in ring list is same, then is on the same container. 0 = diferent bic. component 
        /// </summary>
        public static Dictionary<int, HashSet<Ring>> GroupByCommonAtoms(this IReadOnlyList<Ring> ringList, bool allowZeroCommonOnSameComponent)
        {
            // Two ring indices count as linked when the first atoms of both rings have the same
            // BiConnectedComponent value, so every ring must be non-empty.
            var conectedWith = new Dictionary<int, HashSet<int>>();
            for (var i = 0; i < ringList.Count; i++)
                conectedWith.Add(i, new HashSet<int>());
            for (var i = 0; i < ringList.Count; i++)
            {
                var ring1 = ringList[i];
                for (var j = i + 1; j < ringList.Count; j++)
                {
                    var ring2 = ringList[j];
                    if (ring1.First().BiConnectedComponent == ring2.First().BiConnectedComponent)
                    {
                        conectedWith[i].Add(j);
                        conectedWith[j].Add(i);
                    }
                }
            }
            var dictionary = new Dictionary<int, HashSet<Ring>>(4);
            for (var i = 0; i < ringList.Count; i++)
            {
                var first = ringList[i];
                // A ring with no partner goes under key 0, and so does a pair from one component
                // that shares no atom, so key 0 holds both cases.
                if (conectedWith[i].Count == 0)
                {
                    var com = InitDictionaryGet(dictionary, 0);
                    com.Add(first);
                    continue;
                }
                // Only later partners are visited, so each pair is counted once, and a ring can
                // land in several groups. In anthracene all three rings go under key 2, and the
                // two outer rings, which share no atom, also go under key 0.
                for (int j = i + 1; j < ringList.Count; j++)
                {
                    if (!conectedWith[i].Contains(j)) continue;
                    var second = ringList[j];
                    var commonAtomNum = first.CountCommonAtoms(second);
                    var component = InitDictionaryGet(dictionary, commonAtomNum);
                    if (commonAtomNum == 0 & allowZeroCommonOnSameComponent)
                    {
                        component.Add(second);
                        component.Add(first);
                    }
                    else
                    {
                        component.Add(first);
                        component.Add(second);
                    }
                }
            }
            return dictionary;
        }



    }


    /// <summary>
    /// Both constructors leave Aromatic false and Id at 0.
    /// </summary>
    public class Ring : List<IConnectedAtom>
    {

        public bool Aromatic { get; set; }
        public int Id { get; set; }
        public Ring()
        {
            Aromatic = false;
        }

        public Ring(IEnumerable<IConnectedAtom> collection) : base(collection)
        {
            Aromatic = false;
        }

        /// <summary>
        /// Intersect yields distinct atoms, so each shared atom counts once; the two rings of
        /// naphthalene give 2.
        /// </summary>
        public int CountCommonAtoms(Ring other)
        {
            var common = this.Intersect(other).ToList();
            return common.Count;
        }

        /// <summary>
        /// In given direction, first atom is has link to the second atom.
        /// </summary>
        public IEnumerable<IAtomLink> Edges(bool reverseDirection)
        {
            // Yields Count links, and the last one closes the cycle: for six atoms it runs from
            // atom 5 to atom 0. With reverseDirection each link runs from the later atom to the
            // earlier one.
            for (var i = 0; i < Count; i++)
                if (reverseDirection)
                    yield return this[(i + 1) % Count].GetLink(this[i]);
                else
                    yield return this[i].GetLink(this[(i + 1) % Count]);
        }


        public Ring Xor(Ring other)
        {
            var bridge = this.Intersect(other).ToList();
            // Fewer than two shared atoms means no shared bond, so no merged ring is built and
            // null is returned.
            if (bridge.Count < 2)
            {
                return null;
            }
            else
            {
                var unorderedAtoms = this.Union(other).ToList();
                var terminalBridgeAtoms = new List<IConnectedAtom>();
                foreach (var atom in bridge)
                {
                    // A shared atom bonded to two other shared atoms lies inside the shared path
                    // and is dropped. For a path t1-m-t2, m is removed and t1 and t2 are kept as
                    // terminals.
                    if (atom.Links.Count(x => bridge.Contains(x.ToAtom)) == 2)
                    {
                        unorderedAtoms.Remove(atom);
                    }
                    else
                    {
                        terminalBridgeAtoms.Add(atom);
                    }

                }
                var orderedRing = new Ring();
                var current = unorderedAtoms.First();
                do
                {
                    orderedRing.Add(current);
                    // Each step takes the first link to a remaining, unvisited atom and never goes
                    // straight from one terminal to another. For naphthalene the walk therefore
                    // skips the shared bond and traces the ten-atom outline. It ends when no step
                    // is left.
                    var nextAtom = current.Links.FirstOrDefault(x=>unorderedAtoms.Contains(x.ToAtom) && !orderedRing.Contains(x.ToAtom)
                        && (!terminalBridgeAtoms.Contains(current) || !terminalBridgeAtoms.Contains(x.ToAtom)));
                    current = nextAtom?.ToAtom;

                } while (current != null);
                return orderedRing;
            }

        }
    }
}
