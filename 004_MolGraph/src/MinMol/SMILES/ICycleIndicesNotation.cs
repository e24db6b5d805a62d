namespace RENDALOR.MolGraph.SMILES
{
    /// <summary>
    /// Marks a notation of the ring-closure indices of written SMILES.
    /// </summary>
    public interface ICycleIndicesNotation
    {
    }
}
