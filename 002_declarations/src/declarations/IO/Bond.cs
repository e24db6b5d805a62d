namespace RENDALOR.MolGraph.Declarations
{
    /// <summary>
    /// Many members further down are aliases that share a value with an earlier member.
    /// Enum.ToString may report either name, and a switch can list only one of them.
    /// </summary>
    public enum BondType
    {
        /// <summary>
        /// IEntryLibrary looks bonds up by their int value. Renumbering a member therefore changes
        /// which library entry is found.
        /// </summary>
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

        /// <summary> Dative double bond (X=>Y) </summary>
        DoubleD = 17,
        /// <summary> Placeholder bond that normalisation steps replace </summary>
        Dummy = 18,
        /// <summary> Bond given by a stereo expression (SMARTS) </summary>
        Stereo = 19,
        /// <summary> Every bond type (counting/filtering argument) </summary>
        All = 20,
        /// <summary> Single or double bond (query) </summary>
        SingleOrDouble = 21,
        /// <summary> Double or aromatic bond (query) </summary>
        DoubleOrAromatic = 22,
        /// <summary> Any bond but no-bond (query) </summary>
        AnyNonZeroBond = 23,
        /// <summary> Double bond written with alternating aromatic form </summary>
        DoubleAromatic = 24,
        /// <summary> Alternating double bond of a Kekule form </summary>
        AltenativeDouble = 25,
        /// <summary> Bond of order between one and two </summary>
        BetweenSingleAndDouble = 26,

        // Other names of the values above
        /// <summary> . (no bond, component separator) </summary>
        Separator = None,
        /// <summary>
        /// None, NoBond, Separator and Ambiguous are all 10, and comparisons treat them as the same
        /// value.
        /// </summary>
        NoBond = None,
        /// <summary> Separator: the parser adds no bond </summary>
        Ambiguous = None,
        /// <summary> ~ </summary>
        Empty = Any,
        /// <summary> Implicit bond: single, or aromatic between aromatic atoms </summary>
        SingleOrAromatic = SmartSingleOrAromatic,
        AmbiguousBond = SmartSingleOrAromatic,
        /// <summary> / </summary>
        BoundaryUp = SingleUp,
        UpBondPointer = SingleUp,
        StereoSingleUp = SingleUp,
        SingleStereoUp = SingleUp,
        /// <summary> \ </summary>
        BoundaryDown = SingleDown,
        DownBondPointer = SingleDown,
        StereoSingleDown = SingleDown,
        SingleCisTrans = SingleDown,
        /// <summary> ={c} </summary>
        Cumulativedouble = DoubleCis,
        ThreeTopStereo = DoubleCis,
        DoubleCisTrans = DoubleCis,
        /// <summary> ={t} </summary>
        Triplebond = DoubleTrans,
        FourTopStereo = DoubleTrans,
        DoubleTriangle = DoubleTrans,
        /// <summary> @ </summary>
        Ring = AnyRingBond,
        /// <summary>
        /// These aliases equal Single and Double. A dictionary keyed by BondType holds one entry
        /// for each pair.
        /// </summary>
        SingleBond = Single,
        SingleAny = Single,
        DoubleBond = Double,
        Unknown = Unspecified,
        /// <summary> Wedge bonds of a drawing </summary>
        Up = SingleUp4Edral,
        UpBond = SingleUp4Edral,
        Down = SingleDown4Edral,
        DownBond = SingleDown4Edral,
    }
}
