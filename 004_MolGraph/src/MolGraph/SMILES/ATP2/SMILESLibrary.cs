/*
 * Gives parsers one shared set of atom, bond and qualifier tables, each built on first use from
 * the loaders, and creates atom nodes from those tables. All SMILESLibrary instances read the same
 * static Lazy values, so the tables are built once per process.
 */
using System;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.AtomQualifiers;
using RENDALOR.MolGraph.Declarations.Parsable;
using RENDALOR.MolGraph.Declarations.Parsable.ParseLibrary;
using RENDALOR.MolGraph.SMILES.Parsable.Entry;

namespace RENDALOR.MolGraph.SMILES.Parsable.ParseLibrary
{
    public class SMILESLibrary : IParseLibrary
    {
        /// <summary>
        /// Lazy in its default mode lets only one thread run the factory; the other threads wait
        /// and get the same table.
        /// </summary>
        internal static readonly Lazy<AtomLibrary> LazyAtoms = new Lazy<AtomLibrary>(() => new AtomLibrary(
            AtomsBondsLibraryLoaders.Elements,
            AtomsBondsLibraryLoaders.LoadNonBracketsAtoms,
            AtomsBondsLibraryLoaders.SpecialAtoms, true
        ));
        internal static readonly Lazy<IEntryLibrary<IBondParsable>> LazyBonds = new Lazy<IEntryLibrary<IBondParsable>>(() => 
            new EntryLibrary<IBondParsable>(AtomsBondsLibraryLoaders.LoadBonds, false));
        internal static readonly Lazy<IEntryLibrary<IQualifierParsable>> LazyQualifiers = new Lazy<IEntryLibrary<IQualifierParsable>>(()=>
            new QualifierLibrary(QualifierLibraryLoaders.LoadSMILESQualifiers));

        public bool ParseNonBracket(string sequence, int fromPos, out int length, out IAtomParsable entry)
        {
            return LazyAtoms.Value.ParseNonBracket(sequence, fromPos, out length, out entry);
        }

        public IEntryLibrary<IAtomParsable> Atoms => LazyAtoms.Value;
        public IEntryLibrary<IBondParsable> Bonds => LazyBonds.Value;
        public IEntryLibrary<IQualifierParsable> Qualifiers => LazyQualifiers.Value;
    }

    public static class NodeFactory
    {
        public static AtomAdjacent NewNode(ChemicalElement element)
        {
            return new AtomAdjacent(element);
        }
        
        public static AtomAdjacent NewNode(int atomNumber)
        {
            // GetFirst returns default when no entry has this number, and that value is passed to
            // AtomAdjacent as it is.
            return new AtomAdjacent(SMILESLibrary.LazyAtoms.Value.GetFirst(atomNumber));
        }

        public static AtomAdjacent NewNode(IAtomParsable atomType, System.Collections.Generic.IEnumerable<IQualifierParsable> qualifierList)
        {
            var node = new AtomAdjacent(atomType);
            // Qualifiers are applied in list order, and their Accept results are ignored.
            foreach (var item in qualifierList)
                item.Accept(node);
            // Runs after every qualifier has been applied, so it reads the final Parity and
            // HydrogensExplicit values.
            node.Parity = node.Parity.Dayligth4NeigboursTo3Neighbours(node.HydrogensExplicit);
            return node;
        }

    }

}
