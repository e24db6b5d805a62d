/*
 * Hands out atom-order strategies. The permutation and topological orders are built once on first
 * use and shared by every caller. The dummy and random orders are built new on each call.
 * GetDefault and Topological return the same shared topological instance.
 */
using System;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Algorithms.Cannonization.Permutation;
using RENDALOR.MolGraph.Algorithms.Cannonization.Topological;


namespace RENDALOR.MolGraph.Algorithms.Cannonization
{
    public static class FactoryOrder
    {
        /// <summary>
        /// Lazy in its default mode builds the instance only once, even if several threads ask for
        /// it at the same time.
        /// </summary>
        private static readonly Lazy<IAtomConteinerOrder> Permutations
            = new Lazy<IAtomConteinerOrder>(() => new MinimumPermutation());
        
        private static readonly Lazy<IAtomConteinerOrder> TopologicalOrder
            = new Lazy<IAtomConteinerOrder>(() => new Topological2(DefaultInvariantCalculator.Instance));

        public static IAtomConteinerOrder GetDummy()
        {
            return new DummyOrder();
        }


        public static IAtomConteinerOrder GetDefault()
        {
            return TopologicalOrder.Value;
        }


        [Obsolete]
        public static IAtomConteinerOrder MinimumPermutation()
        {
            return Permutations.Value;
        }


        public static IAtomConteinerOrder Topological()
        {
            return TopologicalOrder.Value;
        }


        public static IAtomConteinerOrder Random()
        {
            // A new instance each call, so each one gets its own random generator.
            return new RandomOrder();
        }
    }
}
