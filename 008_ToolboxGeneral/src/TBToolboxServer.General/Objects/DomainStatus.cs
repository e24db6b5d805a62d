namespace Toolbox.General.Objects
{
    /// <summary>
    /// The enum represents the ability of a given profiler or calculator to calculate something for an existing chemical.
    /// </summary>
    public enum DomainStatus
    {
        /// <summary>
        /// No action had been performed for obtaining domain evaluation.
        /// </summary>
        Undefined,
        /// <summary>
        /// The profiler or calculator have not have any effect on the chemical.
        /// <example>For a carbon chemical, a carbon profiler must not find anything.</example>
        /// </summary>
        NotAplicable,
        /// <summary>
        /// In some cases, it means that the results are invalid, or some results is found, but it is not recommended by the authors, to use it as a point estimate.
        /// <example>A profiler may have found something, but the features for the chemical, such as physicochemical property [i.e. KOW, etc.], are far beyond the domain of the model.</example>
        /// <example>A calculator may have found something, but some of the flags, related to the calculations may be different than zero, or the models may perform prediction by analog without not recommending it to be used directed without human decision on the topic.</example>
        /// </summary>
        OutOfDomain,
        /// <summary>
        /// The calculator or profiler independently established that the chemical is in their applicability domain.
        /// </summary>
        InDomain,
        /// <summary>
        /// The same as <see cref="NotAplicable"/>.
        /// </summary>
        NotApplicable = NotAplicable
    }
}
