/*
 * Twelve single-bit flags that can be combined with bitwise OR and are added or removed through
 * AddFlag and RemoveFlag. Empty is 0, and setting all twelve gives 4095.
 */
using System;

namespace RENDALOR.MolGraph.Declarations.AtomQualifiers
{
    /// <summary>
    /// Used for compiling SMARTS pattern.
    /// </summary>
    [Flags]
    public enum FlagQualifier
    { 
        Empty = 0,
        f1 = 0b1,
        f2 = 0b10,
        f3 = 0b100,
        f4 = 0b1000,
        f5 = 0b1_0000,
        f6 = 0b10_0000,
        f7 = 0b100_0000,
        f8 = 0b1000_0000,
        f9 = 0b1_0000_0000,
        f10 = 0b10_0000_0000,
        f11 = 0b100_0000_0000,
        f12 = 0b1000_0000_0000, 
        
    }
}
