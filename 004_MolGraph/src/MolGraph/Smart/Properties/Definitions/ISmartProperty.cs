using System;
using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.Smart
{
    namespace SmartPropertyDefinitions
    {
        /// <summary>
        /// Atom primitive of SMARTS (and of Daylight bracket atoms): parses, writes and matches one property of an atom.
        /// </summary>
        public interface ISmartProperty : ICloneable
        {
            string Key { get; }

            SmartPropertyFormat Format { get; }

            SmartPropertyCategory Category { get; }

            SmartPropertyAlignment Alignment { get; }

            int Value { get; set; }

            int DefaultValue { get; }

            bool IsNegated { get; set; }

            bool CanBeNegated { get; }

            /// <summary> Hydrogens the property takes from the atom </summary>
            int ConsumedH { get; }

            bool CanParse(string input);

            bool Parse(string input, out int position);

            bool CanMatch(IAtom other);

            /// <summary> The property as the atom has it, or NoDefinedProperty </summary>
            ISmartProperty Determine(IConnectedAtom atom);
        }

        /// <summary>
        /// Kinds of atom primitives; a set of them selects what a writer puts in an atom.
        /// </summary>
        [Flags]
        public enum SmartPropertyCategory
        {
            None = 0,
            Aliphatic = 1,
            Aromatic = 1 << 1,
            AtomReplaceIndices = 1 << 2,
            Charge = 1 << 3,
            Chirality = 1 << 4,
            ImplicitHCount = 1 << 5,
            TotalHCount = 1 << 6,
            Radical = 1 << 7,
            RingConnectivity = 1 << 8,
            RingMembership = 1 << 9,
            RingSize = 1 << 10,
            Valence = 1 << 11,
            Connectivity = 1 << 12,
            Degree = 1 << 13,

            /// <summary> No set asked for: the primitives of a Daylight SMILES bracket atom </summary>
            Unknown = AtomReplaceIndices | Charge | Chirality | TotalHCount
        }

        /// <summary>
        /// How a property is written: key and value, key only or value only.
        /// </summary>
        public enum SmartPropertyFormat
        {
            Pair = 0,
            Key = 1,
            Value = 2
        }

        /// <summary>
        /// Where a property stands in a bracket atom, relative to the element symbol.
        /// </summary>
        public enum SmartPropertyAlignment
        {
            AfterElementIdentity = 0,
            BeforeElementIdentity = 1
        }

        /// <summary>
        /// Replace indices of an atom (bit per index 1..31).
        /// </summary>
        [Flags]
        public enum AtomReplaceIndices
        {
            None = 0,
            I1 = 1 << 1, I2 = 1 << 2, I3 = 1 << 3, I4 = 1 << 4, I5 = 1 << 5, I6 = 1 << 6, I7 = 1 << 7,
            I8 = 1 << 8, I9 = 1 << 9, I10 = 1 << 10, I11 = 1 << 11, I12 = 1 << 12, I13 = 1 << 13,
            I14 = 1 << 14, I15 = 1 << 15, I16 = 1 << 16, I17 = 1 << 17, I18 = 1 << 18, I19 = 1 << 19,
            I20 = 1 << 20, I21 = 1 << 21, I22 = 1 << 22, I23 = 1 << 23, I24 = 1 << 24, I25 = 1 << 25,
            I26 = 1 << 26, I27 = 1 << 27, I28 = 1 << 28, I29 = 1 << 29, I30 = 1 << 30, I31 = 1 << 31
        }
    }
}
