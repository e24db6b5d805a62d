namespace RENDALOR.MolGraph.SMILES
{
    /// <summary>
    /// Control token found by the SMILES parser before the next atom.
    /// </summary>
    public enum ParseState
    {
        Undefined = 0
    }
}
