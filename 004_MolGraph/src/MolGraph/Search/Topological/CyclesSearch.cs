/*
 * Filters the rings that a ring finder reports for a molecule through a chain of optional
 * restrictions. It then answers whether any ring survives, or returns the surviving ring atoms as
 * a mapping. Search and GetMaps first store the excluded atoms on the instance and then run
 * PerformSearch. PerformSearch applies, in order: atom exclusion, the shared-atom check, ring
 * count, cyclic component count, ring size, atom composition and bond composition. StrictCycles
 * moves the shared-atom check after the composition checks and counts the rings again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.MolGraph.Algorithms.RingPerception;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.Extesions;
using RENDALOR.MolGraph.Declarations.Search;
using RENDALOR.Threading.Control;

namespace RENDALOR.MolGraph.Search.Topological
{
    public class CyclesSearch : IFragmentSearch, ICyclesSearch
    {
        /// <summary>
        /// Set by each Search or GetMaps call and kept until the next one; null means no atoms are
        /// excluded.
        /// </summary>
        private IEnumerable<IConnectedAtom> _exludedAtoms;

        public AtomRingInfoSetter RingDefine { get; protected set; }

        [PersitInfo("commonAtoms", true, false)]
        public Restriction<int> CommonAtoms { get; protected set; }

        [PersitInfo("cycleSize", true, false)]
        public Restriction<int> CycleSize { get; protected set; }
        [PersitInfo("cyclesCount", true, false)]
        public Restriction<int> CycleCount { get; protected set; }

        [PersitInfo("cyclicComponents", true, false)]
        public Restriction<int> CyclicComponents { get; protected set; }

        [PersitInfo("atoms", false, true)]
        public List<AtomRestriction> Atoms { get; protected set; }

        [PersitInfo("bonds", false, true)]
        public List<BondRestriction> Bonds { get; protected set; }

        [PersitInfo("strictCycles", false, false)]
        public bool StrictCycles { get; set; }

        /// <summary>
        /// Persisted under the name strictAtoms. When true, every defined atom count range must
        /// hold; when false, a ring only needs every one of its atoms matched by some atom
        /// restriction.
        /// </summary>
        [PersitInfo("strictAtoms", false, false)]
        public bool AllAtoms { get; set; }

        public string Text => ToString();

        /// <summary>
        /// Without a finder, the minimum cycle basis is used.
        /// </summary>
        public CyclesSearch(IRingFinder ringFinder = null)
        {
            ringFinder = ringFinder ?? new MinimumCycleBasis();
            RingDefine = new AtomRingInfoSetter(ringFinder);
            CommonAtoms = new Restriction<int>(null, null);
            CycleSize = new Restriction<int>(null, null);
            CycleCount = new Restriction<int>(null, null);
            CyclicComponents = new Restriction<int>(null, null);
            Atoms = new List<AtomRestriction>();
            Bonds = new List<BondRestriction>();
            StrictCycles = false;
            AllAtoms = true;
        }

        /// <summary>
        /// Ring info and bi-connected component ids must already be set on the atoms, but only the
        /// first atom is checked. A null or empty target yields no rings.
        /// </summary>
        private IReadOnlyList<Ring> PerformSearch(IAtomsGraph<IConnectedAtom> target, ICancellationToken searchControl)
        {
            if (target == null || target.Count == 0)
            {
                return new List<Ring>();
            }
            if (target.First().RingInfo == null) throw new ArgumentException("Ring info not defined!");
            if (target.First().BiConnectedComponent == 0) throw new ArgumentException("Bi-connected component not defined!");

            var ringList = RingDefine.RingFinder.Rings(target);
            ringList = FilterExcludedAtoms(ringList);
            if (!StrictCycles)    //Will interfere on strict cycles search algorithm
                ringList = CycleCheckCommmonAtoms(ringList);

            // The ring count is tested on the rings left after exclusion and, outside strict mode,
            // after the shared-atom filter, before the size, atom and bond checks narrow the list.
            // Failing it or the component test empties the whole result.
            if (!CycleNumberOk(ringList)) return new List<Ring>();
            if (!CycleComponentsOk(ringList)) return new List<Ring>();

            ringList = CycleSizeCheck(ringList);
            ringList = CycleElementCheck(ringList);
            ringList = CycleBondCheck(ringList);

            // Recomputing the shared atoms here counts them only among rings that passed the size,
            // atom and bond checks, and the count is then tested again on that narrower list.
            if (StrictCycles)       //If strict cycles: daisy chains area not counted
            {
                ringList = CycleCheckCommmonAtoms(ringList); //check common atoms again
                if (!CycleNumberOk(ringList)) return new List<Ring>(); //number of remaining cycles
            }


            return ringList;
        }

        private IReadOnlyList<Ring> FilterExcludedAtoms(IReadOnlyList<Ring> ringList)
        {
            // A ring is dropped if any one of its atoms is in the excluded set.
            if (_exludedAtoms == null) return ringList;
            return ringList.Where(r => !r.Any(a => _exludedAtoms.Contains(a))).ToList();
        }

        private bool CycleNumberOk(IReadOnlyCollection<Ring> ringList)
        {
            if (!CycleCount.Defined()) return true;

            var count = ringList.Count;
            return CycleCount.Satisfy(count);
        }

        /// <summary>
        /// Counts the distinct BiConnectedComponent ids over all atoms of all rings. For example,
        /// rings whose atoms carry ids 1, 1 and 2 give 2.
        /// </summary>
        private bool CycleComponentsOk(IEnumerable<Ring> ringList)
        {
            if (!CyclicComponents.Defined()) return true;

            var setOfComponents = new HashSet<int>();

            foreach (var ring in ringList)
            {
                foreach (var atom in ring)
                {
                    setOfComponents.Add(atom.BiConnectedComponent);
                }
            }

            return CyclicComponents.Satisfy(setOfComponents.Count);
        }

        private IReadOnlyList<Ring> CycleSizeCheck(IReadOnlyList<Ring> ringList)
        {
            if (!CycleSize.Defined()) return ringList;

            var resultList = new List<Ring>();

            foreach (var ring in ringList)
            {
                if (CycleSize.Satisfy(ring.Count))
                {
                    resultList.Add(ring);
                }
            }

            return resultList;
        }

        /// <summary>
        /// Each ring atom is credited to the first atom restriction, in list order, that can match
        /// it, and never to a second one. For example, in a six-membered ring with one nitrogen, if
        /// Atoms[0] matches the five carbons and Atoms[1] the nitrogen, the counts are 5 and 1. A
        /// broad expression placed first in the list would take all six atoms.
        /// </summary>
        private IReadOnlyList<Ring> CycleElementCheck(IReadOnlyList<Ring> ringList)
        {
            if (Atoms.Count == 0) return ringList;

            var resultList = new List<Ring>();
            foreach (var ring in ringList)
            {
                var alen = Atoms.Count;
                var commonAtoms = new int[alen];
                var matched = new BitArray(ring.Count); //checks whether atom in cycle not matched more than once!
                for (var i = 0; i < alen; i++)
                {
                    for (var j = 0; j < ring.Count; j++)
                    {
                        if (matched[j])
                            continue;           //already matched this cycle atom

                        if (Atoms[i].Element.CanMatch(ring[j]))
                        {
                            commonAtoms[i]++;
                            matched[j] = true;
                        }

                    }
                }

                var csum = commonAtoms.Sum(x => x);
                // A ring with any atom that no restriction matched is rejected, whatever AllAtoms
                // says.
                if (csum == ring.Count())
                {
                    var rangeMatch = true;
                    for (var i = 0; i < Atoms.Count; i++)
                    {
                        if (!Atoms[i].Restriction.Defined())
                            continue;

                        var match = Atoms[i].Restriction.Satisfy(commonAtoms[i]);
                        if (AllAtoms && !match)
                        {
                            rangeMatch = false;
                            break;
                        }
                    }

                    if (rangeMatch)
                    {
                        resultList.Add(ring);
                    }
                }
            }

            return resultList;
        }

        /// <summary>
        /// A ring is kept when at least one of the shared-atom counts that GroupByCommonAtoms gives
        /// it satisfies CommonAtoms.
        /// </summary>
        private IReadOnlyList<Ring> CycleCheckCommmonAtoms(IReadOnlyList<Ring> ringList)
        {
            if (!CommonAtoms.Defined()) return ringList;

            var commonAtomsDict = ringList
                .GroupByCommonAtoms(false)
                .Convert();

            var resultList = new List<Ring>();

            foreach (var commonAtomDef in commonAtomsDict)
            {
                var match = false;
                foreach (var commonAtomCount in commonAtomDef.Value)
                {
                    match = CommonAtoms.Satisfy(commonAtomCount);
                    if (match)
                    {
                        break;
                    }
                }

                if (match)
                    resultList.Add(commonAtomDef.Key);
            }

            return resultList;
        }

        /// <summary>
        /// Walks consecutive atom pairs, including the wrap from the last atom to the first, so an
        /// n-atom ring yields n bonds. This needs the ring atoms in ring order and throws if a pair
        /// is not linked. One bond may count toward several bond restrictions, and every defined
        /// bond range must hold.
        /// </summary>
        private IReadOnlyList<Ring> CycleBondCheck(IReadOnlyList<Ring> ringList)
        {
            if (Bonds.Count == 0) return ringList;

            var resultList = new List<Ring>();
            foreach (var ring in ringList)
            {
                var match = true;
                var blen = Bonds.Count;
                var commonBonds = new int[blen];
                for (var j = 0; j < ring.Count; j++)
                {
                    var a1 = ring[j];
                    var a2 = ring[(j + 1) % ring.Count];

                    var link = a1.GetLink(a2);
                    if (link == null)
                        throw new ArgumentException("No connection between nodes");

                    for (var i = 0; i < blen; i++)
                        if (Bonds[i].Element.CanMatch(true, link.Bond, true))
                            commonBonds[i]++;

                }

                for (var i = 0; i < blen; i++)
                {
                    if (!Bonds[i].Restriction.Defined())
                        continue;

                    match = Bonds[i].Restriction.Satisfy(commonBonds[i]);
                    if (!match)
                        break;
                }

                if (match)
                {
                    resultList.Add(ring);
                }
            }

            return resultList;
        }

        public override string ToString()
        {
            return this.ToLine();
        }

        /// <summary>
        /// Returns true when at least one ring passes every check.
        /// </summary>
        public bool Search(IAtomsGraph<IConnectedAtom> molecule, ICancellationToken searchControl,
            SearchOptions options = null, IEnumerable<IConnectedAtom> excludeAtoms = null)
        {
            _exludedAtoms = excludeAtoms;
            return PerformSearch(molecule, searchControl).Count > 0;
        }

        /// <summary>
        /// Returns a collection with a single mapping made of the atoms of all surviving rings,
        /// listed ring by ring. An atom shared by two rings therefore appears twice in that list.
        /// Only UniqueMapping is read from options.
        /// </summary>
        public MappingsCollection GetMaps(IAtomsGraph<IConnectedAtom> molecule, ICancellationToken searchControl,
            MapOptions options = null, IEnumerable<IConnectedAtom> excludeAtoms = null)
        {
            _exludedAtoms = excludeAtoms;
            var rings = PerformSearch(molecule, searchControl);
            options = options ?? new MapOptions();
            var result = new MappingsCollection(options.UniqueMapping)
            {
                rings.SelectMany(x => x).ToList()
            };
            return result;
        }
    }
}
