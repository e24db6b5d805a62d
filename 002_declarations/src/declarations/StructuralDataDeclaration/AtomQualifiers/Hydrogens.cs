namespace RENDALOR.MolGraph.Declarations.AtomQualifiers
{
    /// <summary>
    /// Count of hydrogens attached to a bracket atom (SMILES Hn); the name is the SMILES text.
    /// </summary>
    public enum Hydrogens
    {
        /// <summary> Not specified </summary>
        Undefined = 0,
        H1 = 1,
        H2,
        H3,
        H4,
        H5,
        H6,
        H7,
        H8,
    }
}
