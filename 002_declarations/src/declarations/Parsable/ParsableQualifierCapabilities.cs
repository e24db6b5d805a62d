using System;

namespace RENDALOR.MolGraph.Declarations.Parsable
{
    /// <summary>
    /// Describes capabilities of atom qualifier
    /// </summary>>
    [Flags]
    public enum ParsableQualifierCapabilities
    {
        Oasis = 0b1,
        Dayligth = 0b10
    }
}
