using System;

namespace Toolbox.General.Objects.Qsars
{
    /// <summary>
    /// Aggregates additional, implementation-specific information about the users
    /// </summary>
    [Serializable]
    public abstract class UserData
    {
        /// <summary>
        /// Serializable is not inherited, so each subclass needs its own attribute to be
        /// serialized.
        /// </summary>
        protected UserData()
        {
        }
    }
}
