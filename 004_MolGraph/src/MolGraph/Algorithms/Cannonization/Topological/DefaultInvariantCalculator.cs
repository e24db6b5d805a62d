/*
 * Computes one packed 64-bit invariant per atom and turns such invariants into dense ranks.
 * Determine first labels connected components so each atom's component size can be read, then
 * packs local atom properties into fixed bit fields. GenRanks consumes its input array while
 * ranking, so a caller needs its own copy of the invariants if it wants to keep them.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using RENDALOR.Extensions.Linq;

using RENDALOR.Extensions;
using ChemicalElementsExtensions = RENDALOR.MolGraph.Declarations.ChemicalElementsExtensions;
using ConnectedComponents = RENDALOR.MolGraph.Algorithms.ConnectedComponents;

using RENDALOR.MolGraph.Algorithms.Data;
using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.Algorithms.Cannonization.Topological {
    public class DefaultInvariantCalculator : IInvariantCalculator{
        public static readonly DefaultInvariantCalculator Instance = new DefaultInvariantCalculator();

        /// <summary>
        /// Bit fields from high to low are component size, link count, halved bond-code sum, atomic
        /// number, charge, hydrogen count and isotope offset; each value is masked, so larger
        /// values wrap into their field.
        /// </summary>
        public virtual long[] Determine(IEditableAtomsGraph aContainer) {
            if (aContainer.Count > 0) {
                ConnectedComponents.DefineConnectedComponents(aContainer);
            }
        
        //Calculate canonical invariants 
        var ConnectedSize = aContainer.GroupBy(x=>x.ConnectedComponent, (key, g)=>new { Component = key, Count = g.ToList().Count }).ToList();
        var twoComp = new RingPerception.BiConnectedComponents();
        
        twoComp.Determine(aContainer);
        
        long[] caninv = new long[aContainer.Count];
        for (int i = 0; i < aContainer.Count; i++) {
            var atom = aContainer[i];
            var valence = (long)aContainer[i].Links.Count;
            var h_impl = atom.HydrogensImplicit;
            var h_expl = atom.HydrogensExplicit;
            var anum = atom.AtomicNumber;
            var charge = (int)atom.Charge;
            // The size is looked up by the atom's component number minus one.
            var comp = (long)ConnectedSize[aContainer[i].ConnectedComponent - 1].Count;
            long bond_sum = 0;
            for (int j = 0; j < aContainer[i].Links.Count; j++) {
                bond_sum += aContainer[i].Links[j].Bond.BondCode();
            }
            bond_sum = bond_sum >> 1; //nodes counted twice
            var can = 0L;
            can |= (comp & 0x7L) << 48;
            can |= (valence & 0x7L) << 45;
            can |= (bond_sum & 0xfL) << 41;
            can |= (anum & 0xffL) << 34;
            // A negative charge is stored as 8 minus the charge, so -2 becomes 10 while +2 stays
            // 2.
            can |= (((charge < 0 ? 8 - charge : charge)) & 0xfL) << 30; //charge sign in 4 bit, charge value part
            var x_ = h_impl + h_expl;
            can |= ((x_ < 15 ? x_ : 15) & 0xfL) << 26;

            // Only atoms with a nonzero isotope get an offset field; the offset is masked to 6
            // bits.
            if (atom.Isotope != 0) {
                var isoval = atom.Isotope - atom.Element.AtomicNumber();
                can |= (isoval & 0x3fL) << 20;
            }

            caninv[i] = can;
        }

        return caninv;
            
        }
        /// <summary>
        /// Equal invariants get equal ranks, counted from 0 upward in increasing value; the return
        /// value is the number of distinct values. For example, {5,3,5} gives ranks {1,0,1} and
        /// returns 2.
        /// </summary>
        [SuppressMessage("ReSharper", "UselessUnaryOperation")]
        public virtual int GenRanks(long[] caninv, int[] ranks, int na) {
            var rank = 0;
            long low;
            do {
                low = -1;

                for (int i = 0; i < na; i++) {
                    if (low == -1 || caninv[i] != -1 && caninv[i] < low) {
                        low = caninv[i];
                    }
                }

                if (low != -1) {
                    for (int i = 0; i < na; i++) {
                        if (caninv[i] != low) {
                            continue;
                        }
                        ranks[i] = rank;
                        // Marking a ranked entry as -1 removes it from later passes, so the loop
                        // ends once every entry is -1.
                        caninv[i] = -1;
                    }

                    rank++;
                }
            } while (low != -1);

            return rank;
        }
    }

}
