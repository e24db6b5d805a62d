using System;

namespace RENDALOR.MolGraph.Declarations.Parsable
{
    /// <summary>
    /// Describes capabilities of atom qualifier
    /// </summary>>
    [Flags]
    public enum ParsableQualifierCapabilities
    {
        /// <summary>
        /// Single bits: the combined members below are built with |, so test them with &amp; or
        /// HasFlag.
        /// </summary>
        Oasis = 0b1,
        Dayligth = 0b10,

        /// <summary> Parsed by the normal (Daylight) qualifier path </summary>
        NormalParse = 0b100,

        /// <summary> Parsed inside Oasis braces {..} </summary>
        OasisParse = 0b1000,

        /// <summary> Oasis qualifier that the user writes in braces </summary>
        VALENCY_USER = Oasis | OasisParse,

        /// <summary> Not parsable in Oasis braces: the normal path only </summary>
        CANNOT_PARSE = Dayligth | NormalParse,

        /// <summary> Qualifier appended to the atom in braces </summary>
        SupportsAppend = OasisParse,
    }
}
