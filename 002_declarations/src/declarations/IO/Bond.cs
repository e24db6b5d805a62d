namespace RENDALOR.MolGraph.Declarations
{
    public enum BondType
    {
        Single = 1,
        Double = 2,
        DoubleCis = 3,
        DoubleTrans = 4,
        Triple = 5,
        Aromatic = 6,
        Any = 7,
        SingleUp = 8,
        SingleDown = 9,
        None = 10,
        Unspecified = 11,
        AnyRingBond = 12,
        ExpressionBond = 13,
        SmartSingleOrAromatic = 14,
        SingleUp4Edral = 15,
        SingleDown4Edral = 16,
    }
}
