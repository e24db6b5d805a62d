namespace RENDALOR.Toolbox.Server.Declarations.Data
{
    /// <summary>
    /// Marks QA of data points residing in a RelationDataset
    /// </summary>
    public enum RelationQAFlag
    {
        /// <summary>
        /// The result is not applicable.
        /// </summary>
        NotAplicable = -1,
        
        /// <summary>
        /// The data reliability is not assigned
        /// </summary>
        NAQuality = 0,

        /// <summary>
        ///  The result is considered unsatisfactory and this data pair shoud not be used in comparison. 
        /// </summary>
        LowQuality = 1,

        /// <summary>
        /// Quality rises with the value from Low to High. NotAplicable sits below zero, outside
        /// that scale.
        /// </summary>
        MediumQuality = 2,
        HighQuality = 3

    }
}
