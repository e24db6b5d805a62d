using System;

namespace Toolbox.Docking.Api.Objects
{
    /// <summary>
    /// Flags are used to describe behavior or situation in implemented C++/JAVA code.
    /// </summary>
    // ReSharper disable once InconsistentNaming
    [Serializable]
    [Flags]
    public enum TbObjectFlags
    {
        /// <summary>
        /// No flags are set, result is empty.
        /// </summary>
        None = 0,

        /// <summary>
        /// Manipulator can cooperate with a mixture by removing all mixture components.
        /// </summary>
        WorkWithMixtures = 1,

        /// <summary>
        /// Manipulator can cooperate with mobile tautomeric sets.
        /// </summary>
        WorkWithTautomericSets = 2,

        /// <summary>
        /// Thread safe.
        /// </summary>
        IsThreadSafe = 4
        
    }
}
