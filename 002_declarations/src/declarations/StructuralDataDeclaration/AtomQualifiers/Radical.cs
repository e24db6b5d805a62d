namespace RENDALOR.MolGraph.Declarations.AtomQualifiers
{
    /// <summary>
    /// Identifies the atom as radical
    /// </summary>
    public enum Radical
    {
        /// <summary> No radical </summary>
        none = 0,

        /// <summary> One free electron </summary>
        one = 1,

        /// <summary> Two free elctrons </summary>
        two = 2,

        /// <summary>
        /// Undefined is the same value as none, so IsParsable is false for it and the Oasis text is
        /// empty.
        /// </summary>
        Undefined = none,
    }
}
