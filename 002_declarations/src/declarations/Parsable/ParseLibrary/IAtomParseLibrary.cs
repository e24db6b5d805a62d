namespace RENDALOR.MolGraph.Declarations.Parsable.ParseLibrary
{
    /// <summary>
    /// Contains definition of atoms among all other symbols (brackets, ... )
    /// </summary>
    public interface IAtomParseLibrary
    {
        /// <summary>
        /// Atom entries only. IParseLibrary exposes the same Atoms together with bonds and
        /// qualifiers.
        /// </summary>
        IEntryLibrary<IAtomParsable> Atoms { get; }
    }
}
