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

        /// <summary> Aromaticity not stated </summary>
        NotDefined = 0,

        /// <summary> Write the atom aromatic (lower case) when it is aromatic </summary>
        Interpret = 4,

        /// <summary> Write the atom without its aromaticity </summary>
        DoNotInterpret = 5,

        /// <summary> Aromaticity is written by a property: the symbol stays aliphatic </summary>
        AliphaticOnly = DoNotInterpret,
    }
}
