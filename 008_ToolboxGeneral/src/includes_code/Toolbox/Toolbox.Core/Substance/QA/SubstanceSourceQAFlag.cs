using System;
using System.Xml.Serialization;

namespace Toolbox.General.Substance.QA
{
    /// <summary>
    /// Definition of the source qa flags
    /// </summary>
    [Serializable]
    public enum SubstanceSourceQaFlag
    {
        /// <summary>
        /// No QA flag
        /// </summary>
        [XmlEnum(Name = "None QA")]
        None = -1, 

        /// <summary>
        /// Does not distribute to QA
        /// </summary>
        [XmlEnum(Name = "Does not distribute to QA")]
        NotDistribute = 0,

        /// <summary>
        /// Distribute to QA
        /// </summary>
        [XmlEnum(Name = "Distribute to QA")]
        Distribute = 1,

        /// <summary>
        /// THis is high quality element
        /// </summary>
        [XmlEnum(Name = "High Quality")]
        High = 100000,
    }

    /// <summary>
    /// Type of the source
    /// </summary>
    [Serializable]
    public enum SubstanceSourceType
    {
        /// <summary>
        /// Invventory
        /// </summary>
        Inventory = 0,

        /// <summary>
        /// Database
        /// </summary>
        Database = 1,

        /// <summary>
        /// Trainingset
        /// </summary>
        TrainingSet = 2
    }
}
