using System;

namespace Toolbox.General.Qsars
{
    /// <summary>
    /// When obtaining data tables from OECD QFRF reports and other technical metadata, the type of the data
    /// </summary>
    [Serializable]
    public enum QsarChemicalSetType
    {
        /// <summary>
        /// The chemicals correspond to training set
        /// </summary>
        TrainingSet,

        /// <summary>
        /// The chemicals correspond to test set
        /// </summary>
        TestSet
   
    }
}
