/*
 * Bond table entry that pairs a written symbol and an implicit symbol with a bond type and numeric
 * codes; the bond type also serves as the entry's number.
 */
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.Parsable;

namespace RENDALOR.MolGraph.SMILES.Parsable.Entry
{

    public class BondEntry : NumEntry, IBondParsable
    {
        /// <summary>
        /// BoundaryUp, BoundaryDown, Cumulativedouble and Triplebond get fixed codes. Any other
        /// type reuses BondCode, and a negative code maps to 9, so a Double entry with code 4 gives
        /// 4.
        /// </summary>
        private int GetStereoCode()
        {
            switch (BondType)
            {
                case BondType.BoundaryDown:
                    return 5;
                case BondType.BoundaryUp:
                    return 1;
                case BondType.Cumulativedouble:
                    return 7;
                case BondType.Triplebond:
                    return 8;
                default:
                    return BondCode < 0? 9: BondCode;
            }
        }
        /// <summary>
        /// Symmetric types return this same entry; any other type asks BondFactory for the entry of
        /// the inverted type.
        /// </summary>
        public IBondParsable InvertBond()
        {
            return BondType.Symetric() ? (IBondParsable)this : BondFactory.GetBond(BondType.Invert());
        }

        public string ImplicitBondKey { get; internal set; }
        public int BondCode { get; }
        public int BondHybridizationCode { get; }
        public int BondStereoCode => GetStereoCode();
        public BondType BondType { get; }

        /// <summary>
        /// An Empty entry matches any bond; otherwise the types must be equal, so an Empty other
        /// does not match a Single entry.
        /// </summary>
        public bool CanMatch(IBondParsable other) 
            => BondType == BondType.Empty || BondType == other.BondType;

        public string SmiBond (bool useImplicitBondKey)
        {
            return useImplicitBondKey ? ImplicitBondKey : Key;
        }
        public BondEntry (string key, string implicitBondKey, BondType bondType, int bondCode, int bondCovalentCode) : base(key, (int)bondType)
        {
            BondType = bondType;
            BondCode = bondCode; 
            ImplicitBondKey = implicitBondKey;
            BondHybridizationCode = bondCovalentCode;
        }
    }
}
