/*
 * Mutable per-node record holding a low pointer, a number, a parent, an extra index and a cyclic
 * flag; ToString prints all five.
 */
namespace RENDALOR.MolGraph.Algorithms.Data
{
    internal class BiconInfo
    {
        public int LowPointer { get; set; }

        public int LANLARELIndex { get; set; }

        public int Parent { get; set; }

        public int Number { get; set; }

        public bool Cyclic { get; set; }

        public override string ToString()
        {
            return $"BiConInfo: LowPointer={LowPointer} LANLARELIndex={LANLARELIndex} Parent={Parent} Number={Number} Cyclic={Cyclic}";
        }
    }
}
