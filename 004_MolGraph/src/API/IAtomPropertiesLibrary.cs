using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.AtomPropertiesLibrary
{
    /// <summary>
    /// Physical properties of the element of an atom; null (or "N/A") for a pseudo-atom.
    /// </summary>
    public interface IAtomPropertiesLibrary
    {
        string GetElementName(IAtom atom);

        string GetElementSymbol(IAtom atom);

        double? GetAtomicWeight(IAtom atom);

        double? GetMeltingPoint(IAtom atom);

        double? GetBoilingPoint(IAtom atom);

        double? GetAtomicRadius(IAtom atom);

        double? GetCovalentRadius(IAtom atom);

        double? GetElectronegativity(IAtom atom);
    }
}
