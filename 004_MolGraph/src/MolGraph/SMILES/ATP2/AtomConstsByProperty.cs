/*
 * Builds the entry lists that seed the SMILES atom and bond libraries. The atom loaders wrap
 * chemical elements in AtomEntry objects and add the lowercase aromatic spellings after the plain
 * ones, while LoadBonds lists every bond symbol with its bond type and codes. LoadNonBracketsAtoms
 * extends the list returned by LoadOrganic, so that list has to stay a mutable collection.
 */
using System.Linq;
using RENDALOR.MolGraph.Declarations.Parsable;
using RENDALOR.MolGraph.SMILES.Parsable.Entry;
using System;
using System.Collections.Generic;
using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.SMILES.Parsable.ParseLibrary
{
    /// <summary>
    /// This file contains all atoms and bonds arguments for SMILES lib initialization.
    /// </summary>

    #region SMI_Particle
    internal static class AtomsBondsLibraryLoaders
    {
        /// <summary>
        /// Adds the organic-subset elements by symbol, then each aromatic atom by its aromatic
        /// spelling, which AtomEntry flags as aromatic because it is lowercase.
        /// </summary>
        public static ICollection<IAtomParsable> LoadOrganic()
        {
            List<IAtomParsable> list = new List<IAtomParsable>();
            var ord = ChemicalElementsConsts.InOrganicSet;
            foreach (var item in ord)
            {
                list.Add(new AtomEntry(item.Symbol(), item));
            }

            foreach (var item in ChemicalElementsConsts.GetAromaticAtoms())
            {
                list.Add(new AtomEntry(item.Symbol(true), item));
            }

            return list;
        }
        /// <summary>
        /// Same as the organic list, plus H and K appended after the aromatic entries.
        /// </summary>
        public static ICollection<IAtomParsable> LoadNonBracketsAtoms()
        {
            var list = LoadOrganic();
            list.Add(new AtomEntry(ChemicalElement.H.Symbol(), ChemicalElement.H));
            list.Add(new AtomEntry(ChemicalElement.K.Symbol(), ChemicalElement.K));

            return list;
        }
        /// <summary>
        /// Keys these entries by enum member name through ToString("G") rather than by Symbol().
        /// </summary>
        public static ICollection<IAtomParsable> SpecialAtoms()
        {
            var list = new List<IAtomParsable>
            {
                new AtomEntry(ChemicalElement.AR.ToString("G"), ChemicalElement.AR),
                new AtomEntry(ChemicalElement.Q.ToString("G"), ChemicalElement.Q)
            };

            return list;
        }

        /// <summary>
        /// Enum.GetValues returns a value more than once when several enum names share one number,
        /// and Distinct removes those repeats, so each element value is added once; there is no
        /// IsRealAtom filter here.
        /// </summary>
        public static ICollection<IAtomParsable> WildCards()
        {
            var list = new List<IAtomParsable>();
            foreach (ChemicalElement item in Enum.GetValues<ChemicalElement>().Distinct())
            {
                list.Add(new AtomEntry(item.Symbol(), item));
            }
            foreach (var item in ChemicalElementsConsts.GetAromaticAtoms())
            {
                list.Add(new AtomEntry(item.Symbol(true), item));
            }

            return list;

        }
        /// <summary>
        /// Like WildCards, but keeps only the elements for which IsRealAtom is true before
        /// appending the aromatic spellings.
        /// </summary>
        public static ICollection<IAtomParsable> Elements()
        {
            var list = new List<IAtomParsable>();
            foreach (ChemicalElement item in Enum.GetValues<ChemicalElement>().Distinct())
            {
                if (item.IsRealAtom())
                {
                    list.Add(new AtomEntry(item.Symbol(), item));
                }

            }
            foreach (var item in ChemicalElementsConsts.GetAromaticAtoms())
            {
                list.Add(new AtomEntry(item.Symbol(true), item));
            }

            return list;
        }

        /// <summary>
        /// Each entry gives its key, implicit key, type, bond code, and a coordination code derived
        /// from that bond code. The single and aromatic bonds have an empty implicit key, so
        /// SmiBond(true) writes nothing for them. The "." and "_" entries share BondType.Separator,
        /// so both land under one number in the library.
        /// </summary>
        public static IEnumerable<IBondParsable> LoadBonds()
        {
            var list = new List<IBondParsable>
            {
                new BondEntry("-", "", BondType.Single, 2, BondCodes.GetBondCoordionationCode(2)),
                new BondEntry("/", "/", BondType.BoundaryUp, 2, BondCodes.GetBondCoordionationCode(2)),
                new BondEntry(@"\", @"\", BondType.BoundaryDown, 2, BondCodes.GetBondCoordionationCode(2)),
                new BondEntry("=", "=", BondType.Double, 4, BondCodes.GetBondCoordionationCode(4)),
                new BondEntry(":", "", BondType.Aromatic, 3, BondCodes.GetBondCoordionationCode(3)),
                new BondEntry("#", "#", BondType.Triple, 6, BondCodes.GetBondCoordionationCode(6)),
                new BondEntry("~","~", BondType.Empty, 8, BondCodes.GetBondCoordionationCode(8)),
                new BondEntry(".", ".", BondType.Separator, 0, BondCodes.GetBondCoordionationCode(0)),
                new BondEntry("={t}", "{=t}", BondType.Triplebond, 4, BondCodes.GetBondCoordionationCode(4)),
                new BondEntry("={c}", "={c}", BondType.Cumulativedouble, 4, BondCodes.GetBondCoordionationCode(4)),
                new BondEntry("_", "_", BondType.Separator, 0, BondCodes.GetBondCoordionationCode(0))
            };
            return list;
        }
    }
    #endregion
}
