/*
 * Labels each atom with the rings it lies on. The injected ring finder lists the rings, and each
 * ring's atoms collect that ring's size and its 1-based position in the list. Each atom of the
 * container then gets a RingInfo built from what it collected.
 */
using System.Collections.Generic;
using RENDALOR.MolGraph.AtomQualifiers.Connectivity;
using RENDALOR.MolGraph.Declarations;


namespace RENDALOR.MolGraph.Algorithms.RingPerception
{
    public class AtomRingInfoSetter : ModifierBaseImplcs
    {

        public IRingFinder RingFinder { get; }

        public AtomRingInfoSetter(IRingFinder ringFinder)
            : base("Atom.Cyclicity.Define", 1)
        {
            RingFinder = ringFinder;
        }


        /// <summary>
        /// Sets drop repeats, so an atom on two six-membered rings listed first and second ends
        /// with sizes {6} and indexes {1, 2}.
        /// </summary>
        private class RingInfoAggregator
        {
            readonly HashSet<int> _ringSize;
            readonly HashSet<int> _ringIndexes;

            public void AddRing(int ringSize, int ringIndex)
            {
                _ringSize.Add(ringSize);
                _ringIndexes.Add(ringIndex);
            }

            public RingInfoAggregator()
            {
                _ringSize = new HashSet<int>();
                _ringIndexes = new HashSet<int>();
            }

            public RingInfo ToInfo()
            {
                return new RingInfo(_ringSize, _ringIndexes);
            }

        }

        public void SetRingInfo(IEditableAtomsGraph container)
        {
            // Every atom gets an aggregator up front, so atoms on no ring still receive an empty
            // RingInfo. A ring atom that is missing from the container makes the dictionary lookup
            // below throw.
            var infoAggregator = new Dictionary<IConnectedAtom, RingInfoAggregator>();
            foreach (var atom in container)
            {
                infoAggregator.Add(atom, new RingInfoAggregator());
            }

            var perceivedRings = RingFinder.Rings(container);
            for (var i = 0; i < perceivedRings.Count; i++)
            {
                var ring = perceivedRings[i];
                foreach (var atom in ring)
                {
                    infoAggregator[atom].AddRing(ring.Count, i + 1);
                }
            }


            foreach (var atom in container)
            {
                var agg = infoAggregator[atom].ToInfo();
                atom.RingInfo = agg;
            }
        }

        public override void Modify(IEditableAtomsGraph container)
        {
            SetRingInfo(container);
        }

        public override string Description()
        {
            return "Sets RingInfo information to the molecule.";
        }
    }
}
