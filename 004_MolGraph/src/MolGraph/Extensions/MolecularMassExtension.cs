using System.Linq;
using RENDALOR.MolGraph.AtomPropertiesLibrary;
using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.Extensions
{
    public static class MolecularMassExtension
    {
        /// <summary>
        /// Sum of the atomic weights of the atoms and of their attached hydrogens; an isotope counts by its mass.
        /// </summary>
        /// <exception cref="Exceptions.CalculationException">An atom has no known atomic weight.</exception>
        public static double GetMolecularMass(this IAtomsGraph<IConnectedAtom> molecule)
        {
            var library = AtomPropertiesFactory.GetLibrary();
            double hydrogen = library.GetAtomicWeight(new Atom(ChemicalElement.H)).Value;
            return molecule.Sum(atom => (library.GetAtomicWeight(atom)
                                         ?? throw new Exceptions.CalculationException($"Unknown atomic weight of {atom.Element.Symbol()}"))
                                        + atom.HydrogensImplicit * hydrogen);
        }
    }
}
