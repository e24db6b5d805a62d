namespace RENDALOR.MolGraph.Declarations.Parsable.ParseLibrary
{
    /// <summary>
    /// Abstract parse chemical library
    /// </summary>
    public interface IParseLibrary
    {
        /// <summary>
        /// Explicit atom symbols like <code>Cl, Br, ...</code>
        /// </summary>
        IEntryLibrary<IAtomParsable> Atoms { get; }

        /// <summary>
        /// Parse atom symbols
        /// <code>Cl, Br, B, C, c, *</code>
        /// </summary>
        bool ParseNonBracket(string sequence, int fromPos, out int length, out IAtomParsable entry);

        /// <summary>
        /// Entries for bond symbols, looked up by BondType value.
        /// </summary>
        IEntryLibrary<IBondParsable> Bonds { get; }

        IEntryLibrary<IQualifierParsable> Qualifiers { get; }
    }
}
