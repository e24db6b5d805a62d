using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.SMILES;

namespace RENDALOR.MolGraph.Parsers
{
    /// <summary>
    /// Reads a graph from its text.
    /// </summary>
    public interface IParser<out T> where T : class, IEditableAtomsGraph
    {
        T Parse(string medium);
    }

    /// <summary>
    /// Reads a molecule (valence and rings defined) from its text.
    /// </summary>
    public interface IMoleculeParser
    {
        Molecule Parse(string medium);
    }

    /// <summary>
    /// Reads a query screen (atoms as written) from its text.
    /// </summary>
    public interface IScreenParser
    {
        Screen Parse(string medium);
    }
}
