using System;

namespace Toolbox.Docking.Api.Objects.Calculator
{
    /// <summary>
    /// Flags to be used for results marking
    /// </summary>
    [Serializable]
    [Flags]
    public enum CalculatorFlags
	{
		/// <summary>
		/// Bit flags, e.g. ExperimentalData | Cacheble = 5. HasFlag(None) is always true because
		/// None is 0.
		/// </summary>
		None = 0,
		
		/// <summary>
        /// To be used when the result is experimental data 
		/// </summary>
		ExperimentalData = 1,

        /// <summary>
        /// To be set for 3D result, i.e. some result which could be different in 3D mode 
        /// </summary>
        Is3D = 2,


        /// <summary>
        /// Calculator provides results cacheble between sessions. Ci has not to worry about invalidating this cache. 
        /// It will be invalidated by situations which can change calculation results like 
        /// 1/ toolbox branch 
        /// 2/ QMRF 
        /// 3/ new versions of datasets etc.
        /// </summary>
        Cacheble = 4
	}
}
