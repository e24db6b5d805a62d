namespace Toolbox.General.Reporting
{
    /// <summary>
    /// The last three members are aliases with the same numeric values as earlier ones. A switch
    /// cannot list both names of a pair, and formatting may print either name.
    /// </summary>
    public enum InformationAggregation
    {
        /// <summary>
        /// The all item is to be used as is 
        /// </summary>
        UseAll,

        /// <summary>
        /// The item must be unique. Another one, can be used instead of the original
        /// </summary>
        UseUnique,

        /// <summary>
        /// The first item of this type should be used.
        /// </summary>
        UseFirstByType,

        /// <summary>
        /// The last generated item of this type should be used.
        /// </summary>
        UseLastByType,

        /// <summary>
        /// The first item of this type is used, the later ones are discarded (<see cref="UseFirstByType"/>).
        /// </summary>
        Discard = UseFirstByType,

        /// <summary>
        /// The last item of this type is used (<see cref="UseLastByType"/>).
        /// </summary>
        TakeLast = UseLastByType,

        /// <summary>
        /// Of equal items only one is used (<see cref="UseUnique"/>).
        /// </summary>
        TakeHighestVersion = UseUnique,
    }
}
