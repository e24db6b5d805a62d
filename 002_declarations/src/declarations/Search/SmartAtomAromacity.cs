namespace RENDALOR.MolGraph.Declarations.Search
{
    /// <summary>
    /// Specifies the particular aromacity of node defined by SMARTS language.
    /// </summary>
    public enum SmartAtomAromacity
    {
        /// <summary>
        /// Can match with any aromacity.
        /// </summary>
        Any = 1,


        /// <summary>
        /// Aromatic atom.
        /// </summary>
        Aromatic,

        /// <summary>
        /// Aliphatic atom.
        /// </summary>
        Aliphatic,

    }
}
