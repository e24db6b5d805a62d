/*
 * Provides the atom, bond and qualifier tables used in parsing. Each table is built once, on first
 * access, and is shared by every instance through static lazy fields.
 */
using System;
using RENDALOR.MolGraph.Declarations.Parsable;
using RENDALOR.MolGraph.Declarations.Parsable.ParseLibrary;

namespace RENDALOR.MolGraph.SMILES.Parsable.ParseLibrary
{
    public class ScreenLibrary : IParseLibrary
    {
        /// <summary>
        /// Atoms combine the element list with separate loaders for non-bracket atoms and special
        /// atoms, and are built with case sensitivity on.
        /// </summary>
        private static readonly Lazy<AtomLibrary> LazyAtoms = new Lazy<AtomLibrary>(
            () => new AtomLibrary(
                AtomsBondsLibraryLoaders.Elements,
                AtomsBondsLibraryLoaders.LoadNonBracketsAtoms,
                AtomsBondsLibraryLoaders.SpecialAtoms,
                true)
        );
        /// <summary>
        /// Bonds are built from the bond loader, with the second constructor argument set to false.
        /// </summary>
        private static readonly Lazy<IEntryLibrary<IBondParsable>> LazyBonds =
            new Lazy<IEntryLibrary<IBondParsable>>(
                () => new EntryLibrary<IBondParsable>(
                    AtomsBondsLibraryLoaders.LoadBonds,
                    false));
        /// <summary>
        /// Qualifiers come from the screen qualifier set, which holds the SMILES qualifiers plus
        /// the extra screen kinds.
        /// </summary>
        private static readonly Lazy<IEntryLibrary<IQualifierParsable>> LazyQualifiers =
            new Lazy<IEntryLibrary<IQualifierParsable>>(()=> new QualifierLibrary(
                QualifierLibraryLoaders.LoadScreenQualifiers));



        public IEntryLibrary<IAtomParsable> Atoms
        {
            get { return LazyAtoms.Value; }
        }

        /// <summary>
        /// Delegates to the atom table, which is built on first use.
        /// </summary>
        public bool ParseNonBracket(string sequence, int fromPos, out int length, out IAtomParsable entry)
        {
            return (LazyAtoms.Value.ParseNonBracket(sequence, fromPos, out length, out entry));
        }
        public IEntryLibrary<IBondParsable> Bonds
        {
            get { return LazyBonds.Value; }
        }
        public IEntryLibrary<IQualifierParsable> Qualifiers
        {
            get { return LazyQualifiers.Value; }
        }
    }
}
