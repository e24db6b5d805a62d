using System;

namespace Toolbox.DatabaseCopy4.Annotations
{
    /// <summary>
    /// Specify what is considered to be evidence of entity being in use for <see cref="UsedImplicitlyAttribute"/>.
    /// </summary>
    [Flags]
    public enum ImplicitUseKindFlags
    {
        /// <summary>
        /// Everything should be considered as being used.
        /// </summary>
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,

        /// <summary>
        /// Symbol is accessed (read or modify) for example variable, property, field or parameter.
        /// </summary>
        Access = 1,

        /// <summary>
        /// Symbol is assigned for example variable, property, field or parameter.
        /// </summary>
        Assign = 2,

        /// <summary>
        /// Symbol (usually type) is instantiated using implicit default constructor.
        /// </summary>
        InstantiatedWithFixedConstructorSignature = 4,

        /// <summary>
        /// Symbol (usually type) is instantiated as uninitialized object using <code>FormatterServices.GetUninitializedObject</code>
        /// </summary>
        InstantiatedNoFixedConstructorSignature = 8
    }
}
