namespace Toolbox.General.Server
{
    /// <summary>
    /// Options for filtering chemicals by name
    /// </summary>
    public enum SearchNameOptions
    {
        /// <summary>
        /// Limits the search to matches that perfectly match the name.
        /// </summary>
        ExactMatch = 0,

        /// <summary>
        /// Limits the search to matches where results' names are starting with the typed sub string.
        /// </summary>
        StartWith = 1,

        /// <summary>
        /// Include for the search any chemical names that contain the sub typed by the user
        /// </summary>
        Contains = 2,

    }
}
