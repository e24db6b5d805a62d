using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.Extesions;
using RENDALOR.MolGraph.Declarations.Parsable;
using RENDALOR.MolGraph.SMILES.Parsable.Entry;
using RENDALOR.MolGraph.SMILES.Parsable.ParseLibrary;

namespace RENDALOR.MolGraph.SMILES
{
    /// <summary>
    /// Parsable bond of each <see cref="BondType"/>: the entries of the SMILES bond library,
    /// and for the types it has no symbol for (the implicit bond) an entry made on demand.
    /// </summary>
    public static class BondFactory
    {
        private static readonly ConcurrentDictionary<BondType, IBondParsable> Bonds =
            new ConcurrentDictionary<BondType, IBondParsable>(
                AtomsBondsLibraryLoaders.LoadBonds()
                    .GroupBy(x => x.BondType)
                    .Select(x => new KeyValuePair<BondType, IBondParsable>(x.Key, x.First())));

        private static IBondParsable CreateBond(BondType bond)
        {
            string key;
            try
            {
                key = bond.DayligthSmilesBond();
            }
            catch (KeyNotFoundException)
            {
                key = string.Empty;
            }
            var code = bond.BondCode();
            return new BondEntry(key, key, bond, code, BondCodes.GetBondCoordionationCode(code));
        }

        public static IBondParsable GetBond(BondType bond)
        {
            return Bonds.GetOrAdd(bond, CreateBond);
        }
    }
}
