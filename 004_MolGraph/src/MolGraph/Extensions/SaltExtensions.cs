using System.Collections.Generic;
using System.Linq;
using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.Extensions
{
    /// <summary>
    /// Salts written as separate ions: the counter-ion pairs of a molecule.
    /// </summary>
    public static class SaltExtensions
    {
        /// <summary>
        /// Metal salts of acids: each free metal cation with an anionic O or S of the acid ([O-].[Na+]).
        /// </summary>
        public static IEnumerable<IReadOnlyList<IConnectedAtom>> IsSaltOfAcids(this IAtomsGraph<IConnectedAtom> molecule)
        {
            var anions = molecule.Where(x => (int)x.Charge < 0 && x.Links.Count > 0
                                             && (x.Element == ChemicalElement.O || x.Element == ChemicalElement.S)).ToList();
            var cations = molecule.Where(x => (int)x.Charge > 0 && x.Links.Count == 0 && x.Element.IsMetal()).ToList();
            return anions.Zip(cations, (anion, cation) => (IReadOnlyList<IConnectedAtom>)new[] { anion, cation }).ToList();
        }

        /// <summary>
        /// Amine salts of hydrogen halides: each free halide anion with a protonated nitrogen ([NH3+].[Cl-]).
        /// </summary>
        public static IEnumerable<IReadOnlyList<IConnectedAtom>> IsSaltOfAmines(this IAtomsGraph<IConnectedAtom> molecule)
        {
            var cations = molecule.Where(x => x.Element == ChemicalElement.N && (int)x.Charge > 0 && x.HydrogensImplicit > 0).ToList();
            var halides = molecule.Where(x => (int)x.Charge < 0 && x.Links.Count == 0 && x.Element.IsHalogen()).ToList();
            return cations.Zip(halides, (cation, halide) => (IReadOnlyList<IConnectedAtom>)new[] { cation, halide }).ToList();
        }
    }
}
