/*
 * Parse-library entry for an atom, giving its symbol, aromatic flag and element.
 */
namespace RENDALOR.MolGraph.Declarations.Parsable
{
    public interface IAtomParsable : INumParsable, IStringParsable
    {
        string Symbol { get; }

        bool Aromatic { get; }

        ChemicalElement Element { get; }
    }
}
