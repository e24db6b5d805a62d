using RENDALOR.MolGraph.Declarations.Collections;

namespace RENDALOR.MolGraph.SMILES
{
    /// <summary>
    /// Query graph parsed from a SMILES screen: atoms keep what the text says, no valence is defined.
    /// </summary>
    public class Screen : AtomAdjacentContainer
    {
        public Screen()
        {
        }
    }
}
