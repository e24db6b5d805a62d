/*
 * Mutable per-node record with seven integer fields.
 */
namespace RENDALOR.MolGraph.Algorithms.Data
{
    public class NodeInfo
    {

        public int Permutation { get; set; }

        public int VistedIndex { get; set; }

        public int Depth{ get; set; }

        public int Sym{ get; set; }

        public int FinalSym{ get; set; }

        public int Number { get; set; }

        public int CycleIndex { get; set; }
        
        /// <summary>
        /// Sets all seven fields back to zero. It is virtual so that derived records can clear
        /// their own fields too.
        /// </summary>
        public virtual void Reset()
        {
            Permutation = 0;
            VistedIndex = 0;
            Depth = 0;
            Sym = 0;
            FinalSym = 0;
            Number = 0;
            CycleIndex = 0;
        }
    }
}
