/*
 * Records one ring-closure label from a SMILES string: its position, its written number, the digit
 * count of that number and the number assigned in its place.
 */
namespace RENDALOR.MolGraph.SMILES
{
    struct CycleIndex
    {
        public CycleIndex(int position, int smiCycleIndex, int length, int newCycleIndex)
        {
            Position = position;
            SmiCycleIndex = smiCycleIndex;
            Length = length;
            NewIndex = newCycleIndex;
        }

        public int Position;
        public int SmiCycleIndex;
        public int Length;
        public int NewIndex;
    }
}
