using System;

namespace Toolbox.Docking.Api.Objects.Profiler
{
    /// <summary>
    /// category flags to be used in profiler/alerts
    /// </summary>
    [Serializable]
    public enum TbCategoryType
    {
        /// <summary>
        /// class TbCategoryType::official - predefined category contained in Java list of known categories
        /// </summary>
        Predefined = 0,

        /// <summary>
        /// class TbCategoryType::mechanistic - mechanitic category
        /// </summary>
        Mechanistic = 1,

        /// <summary>
        /// class TbCategoryType::empiric - empiric category
        /// </summary>
        Empiric = 2,

        /// <summary>
        /// class TbCategoryType::custom - user defined
        /// </summary>
        Custom = 3,

        /// <summary>
        /// class TbCategoryType::pkcsm - toxicological category
        /// </summary>
        Toxicological = 4,

        /// <summary>
        /// class TbCategoryType::ctEndpointSpecific - category based on clinical trial toxicity
        /// </summary>
        CtEndpointSpecific = 5,

        /// <summary>
        /// class TbCategoryType::experimentalData - category based on experimental data
        /// </summary>
        ExperimentalData = 6,

        /// <summary>
        /// class TbCategoryType::unknown - type is TbCategoryType is unknown (can be caused by version conflict)
        /// </summary>
        Unknown = 100
    }

}
