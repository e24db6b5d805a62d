namespace RENDALOR.Toolbox.Server.Declarations.Data
{
    /// <summary>
    ///     list of possible return values from data query return function
    /// </summary>
    public enum DataFetchType
    {
        /// <summary>
        ///     data source identification (SID) and data point
        /// </summary>
        IDandDP = 1,
        /// <summary>
        ///     mandatory metadata only
        /// </summary>
        SpecifiedMetadataOnly = 2,
        /// <summary>
        ///     all metadata
        /// </summary>
        AllMetadata = 3,
        /// <summary>
        ///     data from all databases
        /// </summary>
        Databases = 4,
    }
}
