namespace RENDALOR.MolGraph.Declarations.AtomQualifiers
{
    /// <summary>
    /// Parity 3D value of atom specifing chirality of atom (SMILES)
    /// </summary> 
    public enum Parity
    {
        /// <summary>
        /// Parity is not set
        /// </summary>
        None = 0,

        /// <summary>
        /// Specifies atom chirality: The order of the implicit H-atom
        /// is placed before the first neighbor atom in SMILES description.
        /// [Za], [Zta]
        /// </summary  >
        ThetraedralA = 1,

        /// <summary>
        /// Specifies atom chirality: The order of the implicit H-atom
        /// is placed after the first neighbor atom in SMILES description.
        /// [ZaA] [ZtaA]
        /// </summary>
        ThetraedralAA = -1,

        /// <summary>
        /// [Zt3a]
        /// </summary>
        Thetraedral3A = 11,

        /// <summary>
        /// [Zt3aA]
        /// </summary>
        Thetraedral3AA = -11,

        /// <summary>
        /// [1Hr\C=C\@8Hr] [2Hr\C=C/@8Hr]
        /// </summary>
        DoubleStereoUP = -2,

        /// <summary>
        /// [1Hr\C=C/@8Hr] [2Hr\C=C\@8Hr]
        /// </summary>
        DoubleStereoDown = 2,

        /// <summary>
        /// Ztp [Total A count > 4]
        /// </summary>
        ThetraedralPositive = -13,

        /// <summary>
        /// Znp [Total A count > 4]
        /// </summary>
        ThetraedralNegative = 13,

        /// <summary>
        /// CH2=[C]=CH2 - clockwise looking from first neighbor
        /// [Zal] or [Zalx] (where x is count of A more than 4)
        ///
        ///   1      3
        ///    \    /
        ///     AL[AL]
        ///    /    \
        ///   2      4
        /// </summary>
        AleneA = 4,

        /// <summary>
        /// CH2=[C]=CH2 - CCW looking from first neighbor
        /// [ZalAA] or [ZalAA] (where x is count of A more than 4)
        /// </summary>
        AleneAA = -4,

        /// <summary>
        /// CH2=[C+]-CH2 - clockwise looking from first neighbor
        /// [Zala] or [Zalax]
        /// </summary>
        AleneToTetraedralA = 3,

        /// <summary>
        /// CH2=[C+]-CH2 - CCW looking from first neighbor
        /// [ZalaA] or [ZalaA]
        /// </summary>
        AleneToTetraedralAA = -3,

        /// <summary>
        ///                 2
        ///                 |
        ///                 |
        ///    3 …       SP2 …   1
        ///                 |
        ///     4 [SP2-4] [SP2]
        ///                 |
        ///                 5
        /// [Zsp4] or [Zsp4x]
        /// </summary>
        SqPlanarUShape = 5,

        /// <summary>
        ///
        ///
        ///                 1
        ///                 |
        /// #   4 [SP2] [SP2] 2
        ///                 |
        ///    5 …       SP2 …   3
        ///                 |
        ///                 6
        /// [Zsp5] or [Zsp5x]
        /// </summary>
        SqPlanar4Shape = 6,

        /// <summary>
        ///
        ///                 3
        ///                 |
        ///    4 …       SP2 …   2
        ///                 |
        ///     5 [SP2-5] [SP2]
        ///                 |
        ///                 1
        /// [Zsp6] or [Zsp6x]
        /// </summary>
        SqPlanarZShape = 7,

        /// <summary>
        ///
        /// [Zth4-1] or [Zth4x-1]
        ///
        ///      3
        ///       \    5
        ///        TB  /
        ///       /  \/
        ///      2 .. 1
        ///          \
        ///           4
        /// </summary>
        BipiramydalA = 9,

        /// <summary>
        ///
        /// [Zth4-2] or [Zth4x-2]
        ///           3
        ///            \     5
        ///             TB  /
        ///            /  \/
        ///           2 .. 1
        ///               \
        ///                4
        ///
        ///
        /// </summary>
        BipiramydalAA = -9,

        /// <summary>
        ///
        ///                 1
        ///                 |
        ///                 |
        ///      2     4          5
        ///        \   |        /
        ///         \ AL  /
        ///        /  |   \
        ///      3         6
        ///
        ///  AL [Zoh] or [Zohx]
        ///
        /// </summary>
        OctaedralA = 8,

        /// <summary>
        ///
        /// 1            6
        /// |           /
        /// |          /
        /// 2 \       AL     4
        ///    \   /    \   |
        ///     3         5
        ///
        /// </summary>
        OctaedralAA = -8,

        /// <summary>
        /// Unspecified is 100, outside the small signed numbers used for the shapes. None (0) stays
        /// the default.
        /// </summary>
        Unspecified = 100,

        // Short (Daylight class) names of the values above
        Np = None,
        /// <summary>
        /// Np equals None and Any equals Unspecified, so these names do not add new states.
        /// </summary>
        Any = Unspecified,
        /// <summary>
        /// Most classes come in pairs of opposite sign for the two arrangements: Th 1 and Thi -1,
        /// Td 11 and Tdi -11, Ae 4 and Aei -4, Ac 3 and Aci -3, Tb 9 and Tbi -9, Oh 8 and Ohi -8.
        /// </summary>
        Th = ThetraedralA,
        Thi = ThetraedralAA,
        /// <summary>
        /// Clockwiese and Counter_Clockwises alias Th and Thi, that is 1 and -1.
        /// </summary>
        Clockwiese = ThetraedralA,
        Counter_Clockwises = ThetraedralAA,
        Td = Thetraedral3A,
        Tdi = Thetraedral3AA,
        /// <summary>
        /// Db is DoubleStereoDown (2) and Dbi is DoubleStereoUP (-2).
        /// </summary>
        Db = DoubleStereoDown,
        Dbi = DoubleStereoUP,
        /// <summary>
        /// Here the short name without i is the negative value: Tp is -13 and Tpi is 13.
        /// </summary>
        Tp = ThetraedralPositive,
        Tpi = ThetraedralNegative,
        Ae = AleneA,
        Aei = AleneAA,
        Ac = AleneToTetraedralA,
        Aci = AleneToTetraedralAA,
        /// <summary>
        /// Sp1, Sp2 and Sp3 are the square planar shapes 5, 6 and 7, not Hybridization values. They
        /// have no negative partner.
        /// </summary>
        Sp1 = SqPlanarUShape,
        Sp2 = SqPlanar4Shape,
        Sp3 = SqPlanarZShape,
        Tb = BipiramydalA,
        Tbi = BipiramydalAA,
        Oh = OctaedralA,
        Ohi = OctaedralAA,
    }
}
