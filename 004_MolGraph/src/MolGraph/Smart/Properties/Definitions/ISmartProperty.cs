using System;
using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.Smart
{
    namespace SmartPropertyDefinitions
    {
        /// <summary>
        /// Primitive of a SMARTS bracket atom (charge, H count, chirality, ...).
        /// </summary>
        public interface ISmartProperty : ICloneable
        {
            SmartPropertyAlignment Alignment { get; }

            bool CanBeNegated { get; set; }

            bool CanMatch(IAtom other);

            bool CanParse(string input);

            SmartPropertyCategory Category { get; }

            int ConsumedH { get; }

            int DefaultValue { get; }

            /// <summary> The property as the atom has it. </summary>
            ISmartProperty Determine(IConnectedAtom atom);

            SmartPropertyFormat Format { get; }

            bool IsNegated { get; set; }

            string Key { get; set; }

            bool Parse(string input, out int position);

            int Value { get; set; }
        }

        /// <summary> Kind of a property; flags select several. </summary>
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
            Unknown = 1 << 12,
        }

        /// <summary> How a property is written: key and value, key alone, value alone. </summary>
        public enum SmartPropertyFormat
        {
            Pair,
            Key,
            Value,
        }

        /// <summary> Where a property stands in the bracket atom. </summary>
        public enum SmartPropertyAlignment
        {
            BeforeElementIdentity,
            AfterElementIdentity,
        }

        /// <summary> Replacement indices of an atom: bit n for index n. </summary>
        [Flags]
        public enum AtomReplaceIndices
        {
            None = 0,
        }
    }
}
