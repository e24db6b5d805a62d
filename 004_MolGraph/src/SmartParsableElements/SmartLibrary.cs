/*
 * Builds and shares one lazily created, case-sensitive SmartAtomLibrary whose entries come from
 * SmartPrimitives. Bracket entries cover every real element plus aromatic symbols, and non-bracket
 * entries cover the organic subset plus aromatic symbols.
 */
using System;
using System.Linq;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.Extesions;
using RENDALOR.MolGraph.Declarations.Parsable;
using RENDALOR.MolGraph.Declarations.Parsable.ParseLibrary;
using RENDALOR.MolGraph.SMILES.Parsable.Entry;
using System.Collections.Generic;

namespace RENDALOR.MolGraph.Smart.Parse
{
    internal class SmartLibrary : IAtomParseLibrary
    {
        /// <summary>
        /// Atoms and SmartAtom return the same shared instance.
        /// </summary>
        public IEntryLibrary<IAtomParsable> Atoms => lazyAtoms.Value;

        public SmartAtomLibrary SmartAtom => lazyAtoms.Value;

        /// <summary>
        /// Static Lazy instance, so the primitive lists are built once, on first access. Case
        /// sensitivity keeps aromatic lowercase symbols apart from aliphatic ones.
        /// </summary>
        internal static readonly System.Lazy<SmartAtomLibrary> lazyAtoms = new System.Lazy<SmartAtomLibrary>(
           () => new SmartAtomLibrary(SmartPrimitives.Brackets, SmartPrimitives.NonBrackets, SMILES.Parsable.ParseLibrary.AtomsBondsLibraryLoaders.SpecialAtoms, caseSensitive: true));
    }

    internal class SmartPrimitives
    {
        public static IEnumerable<IAtomParsable> Brackets()
        {
            List<IAtomParsable> list = new List<IAtomParsable>();
            // Distinct removes enum names that share the same value, so each element is added
            // once.
            foreach (ChemicalElement item in Enum.GetValues<ChemicalElement>().Distinct())
            {
                if(item.IsRealAtom())
                    list.Add(new AtomEntry(item.Symbol(), item));
            }

            // Aromatic atoms get a second entry under their aromatic symbol, mapped to the same
            // element.
            foreach (ChemicalElement aromaticAtom in ChemicalElementsConsts.GetAromaticAtoms())
            {
                list.Add(new AtomEntry(aromaticAtom.Symbol(aromatic: true), aromaticAtom));
            }
            return list;
        }

        /// <summary>
        /// Only elements of the organic set and the aromatic symbols are available outside
        /// brackets.
        /// </summary>
        public static IEnumerable<IAtomParsable> NonBrackets()
        {
            List<IAtomParsable> list = new List<IAtomParsable>();
            var organicSet = ChemicalElementsConsts.InOrganicSet;

            foreach (ChemicalElement organicElement in organicSet)
            {
                list.Add(new AtomEntry(organicElement.Symbol(), organicElement));
            }
            foreach (ChemicalElement aromaticAtom in ChemicalElementsConsts.GetAromaticAtoms())
            {
                list.Add(new AtomEntry(aromaticAtom.Symbol(aromatic: true), aromaticAtom));
            }
            return list;
        }
    }
}
