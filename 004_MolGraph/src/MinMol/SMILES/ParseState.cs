namespace RENDALOR.MolGraph.SMILES
{
    /// <summary>
    /// Control token met by the SMILES parser.
    /// </summary>
    public enum ParseState
    {
        Undefined = 0,
    }
}
