using System;

namespace Toolbox.General.Objects.Profiling
{
    /// <summary>
    /// Known categories of categorization
    /// </summary>
    [Serializable]
    public enum EnCategoryType
    {          
        /// <summary>
        /// A matching system, mostly designed to be establish pre-existing knowledge
        /// </summary>
        CtPredefined = 0,
        /// <summary>
        /// Mechanistic rulebased system, such as OASIS TIMES
        /// </summary>
        CtMechanistic = 1,
        /// <summary>
        /// A system with empirical evidences. not a subject to any prediction
        /// </summary>
        CtEmpiric = 2,
        /// <summary>
        /// User created system, using <see cref="ServerToolboxEndpointNode.pOperational"/>, predecarting the possibility to create yser profilers in the future
        /// </summary>
        CtCustom = 3,
        /// <summary>
        /// A system conducting toxicological information
        /// </summary>
        CtToxicological = 4,
        /// <summary>
        /// A system specific for endpoint, such as DART
        /// </summary>
        CtEndpointSpecific = 5,
        /// <summary>
        /// Experimental data-based system
        /// </summary>
        CtExperimentalData = 6,
        /// <summary>
        /// Unknown type, should not be present in toolbox registry. Reserved for all profiler instances which can not be passed into <see cref="EnCategoryType"/>
        /// </summary>
        CtUnknown = 100
    }
}
