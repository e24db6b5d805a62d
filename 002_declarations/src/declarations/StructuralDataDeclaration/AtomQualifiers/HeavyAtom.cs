namespace RENDALOR.MolGraph.Declarations.AtomQualifiers
{
    /// <summary>
    /// Number of non hydrogen neighbours of an atom (Oasis qualifier {HAn}).
    /// </summary>
    public enum HeavyAtom
    {
        /// <summary> Not specified </summary>
        None = 0,
        HA1 = 1,
        HA2,
        HA3,
        HA4,
        HA5,
        HA6,
    }
}
