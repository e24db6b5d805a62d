using System;

namespace Toolbox.General.Helper
{
    /// <summary>
    /// The kind of a help bit shown to the user
    /// </summary>
    [Serializable]
    public enum HelpBitType
    {
        /// <summary>
        /// Informational help bit
        /// </summary>
        Information = 0,
        /// <summary>
        /// Warning help bit
        /// </summary>
        Warning = 1
    }
}
