namespace Toolbox.General.Objects.Qsars
{
    /// <summary>
    /// Interface that represents model statistics for QSAR models that can be queried from outer components
    /// </summary>
    public interface IToolboxModelStatistics
    {
        /// <summary>
        /// Data count within the training set.
        /// </summary>
        int? TrainingSetDataCount { get; }

        /// <summary>
        /// Count of elements within the training set.
        /// </summary>
        int? TrainingSetCount { get; }

        /// <summary>
        /// Data count within the test set.
        /// </summary>
        int? TestSetDataCount { get; }

        /// <summary>
        /// Count of elements within the test set.
        /// </summary>
        int? TestSetCount { get; }

    }
}
