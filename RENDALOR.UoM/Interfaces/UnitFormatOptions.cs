using System;

namespace RENDALOR.UoM.Interfaces
{
    /// <summary>
    /// Operations applied to the values of a unit, e.g. "-log(mol/L)" is <see cref="Log"/> | <see cref="Negative"/>.
    /// </summary>
    [Flags]
    public enum UnitFormatOptions
    {
        None = 0,
        /// <summary>Decimal logarithm of the value.</summary>
        Log = 1,
        /// <summary>The value is negated.</summary>
        Negative = 2
    }
}
