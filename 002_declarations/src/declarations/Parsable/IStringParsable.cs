namespace RENDALOR.MolGraph.Declarations.Parsable
{
    /// <summary> SMILES related symbol having associated timebomb for parser </summary>
    public interface IStringParsable
    {
        /// <summary>
        /// Text matched at the parse position.
        /// </summary>
        string Key { get; }

        /// <summary>
        /// The copy is typed as IStringParsable, so callers cast it back to the entry type.
        /// </summary>
        IStringParsable Clone();

        /// <summary>
        /// Determine wheter is possible to parse this kind object.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="parsedLength">Length of parsed Key</param>
        /// <param name="entry">Output parsed generic instance</param>
        /// <returns></returns>
        bool Parse(string key, out int parsedLength, out IStringParsable entry);
    }
}
