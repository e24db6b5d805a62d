using System;

namespace Toolbox.Docking.Api.Objects.Qsar
{
    /// <summary>
    /// Dataset sizes.
    /// </summary>
    [Serializable]
    public sealed class TbQsarStatistics
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TbQsarStatistics" /> class.
        /// </summary>
        /// <param name="trainingSetCount">The training set count.</param>
        /// <param name="proprietaryTrainingSetCount">The proprietary traning set count.</param>
        /// <param name="trainingSetDataCount">The training set data count.</param>
        /// <param name="testSetCount">The test set count.</param>
        /// <param name="proprietaryTestSetCount">The proprietary test set count.</param>
        /// <param name="testSetDataCount">The test set data count.</param>
        public TbQsarStatistics(int? trainingSetCount, int? proprietaryTrainingSetCount, int? trainingSetDataCount, int? testSetCount, int? proprietaryTestSetCount, int? testSetDataCount)
        {
            // Every count is nullable, and null stays distinct from 0. Nothing checks that the
            // counts are non-negative or that the proprietary counts fit inside the totals; for
            // example, 40 proprietary out of 30 training compounds is accepted.
            TrainingSetCount = trainingSetCount;
            ProprietaryTrainingSetCount = proprietaryTrainingSetCount;
            TrainingSetDataCount = trainingSetDataCount;
            TestSetCount = testSetCount;
            ProprietaryTestSetCount = proprietaryTestSetCount;
            TestSetDataCount = testSetDataCount;
        }

        /// <summary>
        /// The size of the training set.
        /// </summary>
        public int? TrainingSetCount { get; }

        /// <summary>
        /// The size of the confidential portion of the training set.
        /// </summary>
        public int? ProprietaryTrainingSetCount { get; }

        /// <summary>
        /// The number of individual measurements on dependent variables.
        /// </summary>
        public int? TrainingSetDataCount { get; }

        /// <summary>
        /// The size of the test set.
        /// </summary>
        public int? TestSetCount { get; }

        /// <summary>
        /// The number of confidential comounds in the test set.
        /// </summary>
        public int? ProprietaryTestSetCount { get; }

        /// <summary>
        /// The number of individual measurements on dependent variables.
        /// </summary>
        public int? TestSetDataCount { get; }
    }
}
