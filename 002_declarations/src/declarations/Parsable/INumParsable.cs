namespace RENDALOR.MolGraph.Declarations.Parsable
{
    /// <summary>
    /// SMILES entry with symbolic key and order number in library.
    /// </summary>
    public interface INumParsable : IStringParsable
    {
        /// <summary>
        /// Number of the entry within its library. IEntryLibrary looks entries up by this number.
        /// </summary>
        int Number { get; }
    }
}
