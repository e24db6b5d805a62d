using System;

namespace Toolbox.DatabaseCopy4.Annotations
{
    /// <summary>
    /// Specifies what exactly is marked as used or instantiated for <see cref="UsedImplicitlyAttribute"/>.
    /// </summary>
    [Flags]
    public enum ImplicitUseTargetFlags
    {
        /// <summary>
        /// Same as <see cref="Itself"/>.
        /// </summary>
        Default = Itself,

        /// <summary>
        /// Only the marked symbol itself is considered used.
        /// </summary>
        Itself = 1,

        /// <summary>
        /// Members of the marked type are considered as used.
        /// </summary>
        Members = 2,

        /// <summary>
        /// The marked symbol and its members are considered used.
        /// </summary>
        WithMembers = Members | Itself
    }
}
