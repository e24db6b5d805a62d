using System;

namespace RENDALOR.MolGraph.Declarations
{
    /// <summary>
    /// Bond orders and stereo classes of <see cref="BondType"/>.
    /// </summary>
    public static class BondTypeExtensions
    {
        /// <summary>
        /// Doubled bond order: 2 single, 3 aromatic, 4 double, 6 triple, 8 any (~), 0 no bond; -1 for a query bond with no order.
        /// </summary>
        public static int BondCode(this BondType bond)
        {
            switch (bond)
            {
                case BondType.None:
                    return 0;
                case BondType.Single:
                case BondType.SingleUp:
                case BondType.SingleDown:
                case BondType.SingleUp4Edral:
                case BondType.SingleDown4Edral:
                case BondType.SmartSingleOrAromatic:
                case BondType.SingleOrDouble:
                    return 2;
                case BondType.Aromatic:
                case BondType.DoubleOrAromatic:
                case BondType.BetweenSingleAndDouble:
                    return 3;
                case BondType.Double:
                case BondType.DoubleCis:
                case BondType.DoubleTrans:
                case BondType.DoubleD:
                case BondType.DoubleAromatic:
                case BondType.AltenativeDouble:
                    return 4;
                case BondType.Triple:
                    return 6;
                case BondType.Any:
                    return 8;
            }
            return -1;
        }

        /// <summary>
        /// A bond that shares electrons (it has a bond order); the dative double bond counts only when asked for.
        /// </summary>
        public static bool IsCovalent(this BondType bond, bool includeDative = false)
        {
            if (bond == BondType.DoubleD) return includeDative;
            var code = bond.BondCode();
            return code > 0 && code < 8;
        }

        public static bool IsSingle(this BondType bond) => bond.Is(BondType.Single, BondType.SingleUp, BondType.SingleDown, BondType.SingleUp4Edral, BondType.SingleDown4Edral);

        public static bool IsDouble(this BondType bond) => bond.Is(BondType.Double, BondType.DoubleCis, BondType.DoubleTrans, BondType.DoubleD, BondType.DoubleAromatic, BondType.AltenativeDouble);

        public static bool IsTriple(this BondType bond) => bond == BondType.Triple;

        /// <summary> Directional single bond of cis/trans notation (/ or \). </summary>
        public static bool IsSingleStereo(this BondType bond) => bond == BondType.SingleUp || bond == BondType.SingleDown;

        /// <summary> Double bond with cis/trans configuration. </summary>
        public static bool IsDoubleStereo(this BondType bond) => bond == BondType.DoubleCis || bond == BondType.DoubleTrans;

        /// <summary> Wedge bond (up or down) around a tetrahedral centre. </summary>
        public static bool IsTetraedralStereo(this BondType bond) => bond == BondType.SingleUp4Edral || bond == BondType.SingleDown4Edral;

        public static bool IsStereo(this BondType bond) => bond.IsSingleStereo() || bond.IsDoubleStereo() || bond.IsTetraedralStereo() || bond == BondType.Stereo;

        /// <summary> The opposite stereo bond (up and down swap); other bonds stay. </summary>
        public static BondType Invert(this BondType bond)
        {
            switch (bond)
            {
                case BondType.SingleUp: return BondType.SingleDown;
                case BondType.SingleDown: return BondType.SingleUp;
                case BondType.SingleUp4Edral: return BondType.SingleDown4Edral;
                case BondType.SingleDown4Edral: return BondType.SingleUp4Edral;
            }
            return bond;
        }

        /// <summary> The same bond seen from its other atom: / and \ swap. </summary>
        public static BondType Reverse(this BondType bond) => bond.IsSingleStereo() ? bond.Invert() : bond;

        /// <summary> True when the bond reads the same from both atoms. </summary>
        public static bool Symetric(this BondType bond) => bond.Reverse() == bond;

        /// <summary> Number of pi bonds in the bond. </summary>
        public static int PiBonds(this BondType bond)
        {
            if (bond.IsDouble()) return 1;
            if (bond == BondType.Triple) return 2;
            return 0;
        }

        /// <summary> Bond of order one higher; Unknown when there is none. </summary>
        public static BondType IncrementBond(this BondType bond)
        {
            if (bond.IsSingle()) return BondType.Double;
            if (bond.IsDouble()) return BondType.Triple;
            return BondType.Unknown;
        }

        /// <summary> Bond of order one lower; Unknown when there is none. </summary>
        public static BondType DecrementBond(this BondType bond)
        {
            if (bond.IsDouble()) return BondType.Single;
            if (bond == BondType.Triple) return BondType.Double;
            return BondType.Unknown;
        }

        public static bool Is(this BondType bond, params BondType[] bonds) => Array.IndexOf(bonds, bond) >= 0;

        /// <summary>
        /// Whether this (query) bond matches a target bond.
        /// </summary>
        /// <param name="bond">Query bond</param>
        /// <param name="cyclic">The target bond is in a ring</param>
        /// <param name="other">Target bond</param>
        /// <param name="ignoreStereo">A stereo bond matches any bond of its order</param>
        public static bool CanMatch(this BondType bond, bool cyclic, BondType other, bool ignoreStereo = false)
        {
            switch (bond)
            {
                case BondType.Any:
                case BondType.All:
                case BondType.Unspecified:
                    return true;
                case BondType.AnyNonZeroBond:
                    return other != BondType.None;
                case BondType.AnyRingBond:
                    return cyclic && other != BondType.None;
                case BondType.SmartSingleOrAromatic:
                    return other.IsSingle() || other == BondType.Aromatic;
                case BondType.SingleOrDouble:
                    return other.IsSingle() || other.IsDouble();
                case BondType.DoubleOrAromatic:
                    return other.IsDouble() || other == BondType.Aromatic;
                case BondType.Single:
                    return other.IsSingle();
                case BondType.Double:
                    return other.IsDouble();
                case BondType.SingleUp:
                case BondType.SingleDown:
                case BondType.SingleUp4Edral:
                case BondType.SingleDown4Edral:
                    return other == bond || other == BondType.Single || (ignoreStereo && other.IsSingle());
                case BondType.DoubleCis:
                case BondType.DoubleTrans:
                    return other == bond || other == BondType.Double || (ignoreStereo && other.IsDouble());
            }
            return bond == other;
        }
    }

    /// <summary>
    /// Codes of the SMILES bond library.
    /// </summary>
    public static class BondCodes
    {
        /// <summary>
        /// Number of electron pairs the bond gives to the coordination of an atom, from the doubled bond order.
        /// </summary>
        public static int GetBondCoordionationCode(int bondCode) => bondCode / 2;
    }
}
