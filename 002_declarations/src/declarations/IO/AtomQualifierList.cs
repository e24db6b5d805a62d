using System.ComponentModel;

namespace RENDALOR.MolGraph.Declarations
{
    /// <summary>
    /// Used in atom parser for specification of structure
    /// </summary>
    [System.Flags]
    public enum AtomQualifierList
    {
        /// <summary>
        /// Absent all
        /// </summary>
        None = 0,

        /// <summary>Atom type</summary>
        [Description("Atom type")]
        AtomType = 1,

        /// <summary>
        /// explit and implicit hydrogens
        /// </summary>
        [Description("Implicit hydrogens")]
        Hydrogens = 2,

        /// <summary>
        /// Each flag is a single bit, because lists are combined with | and tested with &amp;.
        /// </summary>
        [Description("Charge")]
        Charge = 4,

        /// <summary>
        /// Matches hybridization state of node
        /// </summary>
        [Description("Hybridization")]
        Hybridization = 8,

        [Description("Valent state")]
        ValentState = 0b1_0000, // 16

        [Description("Cyclic membership")]
        Cyclic = 0b10_0000, // 32

        /// <summary>
        /// Number of non Hydrogens neighbors
        /// </summary>
        [Description("Number of non Hydrogens neighbors")]
        HeavyAtoms = 0b100_0000,

        /// <summary>
        /// Each flag doubles the one before: PiBonds is 0b1000_0000 (128) and Aromatic is 256.
        /// </summary>
        [Description("Pi bonds of atom")]
        PiBonds = 0b1000_0000,

        [Description("Aromacity")]
        Aromatic = 0b1_0000_0000,

        /// <summary>
        /// Same value as None, so it also equals an empty combination of flags.
        /// </summary>
        NoQualifiers = None,
    }
}
