namespace RENDALOR.Toolbox.Server.Declarations.Helpers
{
    /// <summary>
    /// Listing different methods for profiling. To pass this implies stricter rules
    /// than with IStructure-only methods.
    /// </summary>
    public enum ProfileMode
    {
        /// <summary>
        /// Values start at 1, so default(ProfileMode) is 0 and matches no member.
        /// </summary>
        BySmiles = 1,
        BySubstance = 2,
        ByTautoSet = 3,

    }
}
