namespace RENDALOR.MolGraph.Declarations.AtomQualifiers
{
    /// <summary>
    /// Pi bonds qualifier capabilities.
    /// </summary>
    public enum PiBonds
    { 
        /// <summary> Pi bond specification for none pi bond atoms </summary>
        None = 0,
        /// <summary>
        /// Pi2 to Pi5 follow as 2 to 5, so each value equals its count of pi bonds.
        /// </summary>
        Pi1 = 1,
        Pi2,
        Pi3,
        Pi4,
        Pi5,
    }
}
