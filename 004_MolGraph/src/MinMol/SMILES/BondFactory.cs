/*
 * Caches one parsable bond entry per bond type, so later requests for a type return the entry
 * already stored.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.Extesions;
using RENDALOR.MolGraph.Declarations.Parsable;
using RENDALOR.MolGraph.SMILES.Parsable.Entry;

namespace RENDALOR.MolGraph.SMILES
{
    /// <summary>
    /// One parsable bond entry per bond type, written with its Daylight symbol.
    /// </summary>
    public static class BondFactory
    {
        private static readonly ConcurrentDictionary<BondType, IBondParsable> Bonds = new ConcurrentDictionary<BondType, IBondParsable>();

        public static IBondParsable GetBond(BondType bond)
        {
            // An entry holds both symbols, the doubled order from BondCode and half of it as
            // coordination code; Double gives 4 and 2.
            return Bonds.GetOrAdd(bond, b => new BondEntry(Symbol(b, false), Symbol(b, true), b, b.BondCode(), BondCodes.GetBondCoordionationCode(b.BondCode())));
        }

        private static string Symbol(BondType bond, bool implicitBond)
        {
            try
            {
                return bond.DayligthSmilesBond(implicitBond);
            }
            catch (KeyNotFoundException)
            {
                // A type whose symbol lookup throws KeyNotFoundException gets an empty symbol.
                return string.Empty;
            }
        }
    }
}
