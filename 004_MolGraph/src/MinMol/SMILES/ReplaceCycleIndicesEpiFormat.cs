/*
 * Runs the base renumbering with reuse switched off, so every distinct ring label keeps its own
 * number.
 */
using RENDALOR.Extensions;

namespace RENDALOR.MolGraph.SMILES
{
    public class ReplaceCycleIndicesEpiFormat : ReplaceCycleIndices
    {
        public ReplaceCycleIndicesEpiFormat() : base(false)
        { }

        public override string ReplaceCycle(string smiles)
        {
            return base.ReplaceCycle(smiles);
        }
    }
}
