namespace RENDALOR.MolGraph.Declarations.Parsable
{
    /// <summary>
    /// Library entry for a bond symbol and its numeric codes.
    /// </summary>
    public interface IBondParsable : INumParsable, IStringParsable
    {
        BondType BondType { get; }

        /// <summary>
        /// Bond code
        /// </summary>
        int BondCode { get; }

        int BondHybridizationCode { get; }

        int BondStereoCode { get; }

        /// <summary>
        /// useImplicitBondKey chooses between the implicit and the written key of the bond.
        /// </summary>
        string SmiBond(bool useImplicitBondKey);

        bool CanMatch(IBondParsable other);

        /// <summary>
        /// Parsability
        /// </summary>
        /// <returns>SMILES symobol for this bond in right-left order</returns>
        IBondParsable InvertBond();
    }
}
