using System;

namespace Toolbox.General.Plugin
{
    /// <summary>
    /// Predefined targets for Toolbox Bindings (solo, batch and override modes for various environments)
    /// </summary>
    [Serializable]
    [Flags]
    public enum ToolboxPluginBindingTarget
    {
        /// <summary>
        /// This is a flags enum, so values may be combined, e.g. ChemList | ChemEntry is 6.
        /// NonSpecific is zero, so test for it by equality, because HasFlag(NonSpecific) is always
        /// true.
        /// </summary>
        NonSpecific = 0,

        /// <summary>
        /// The action should take into account <see cref="EndpointTreeNodeDirectory"/>
        /// </summary>
        EndpointTree = 1,

        /// <summary>
        /// The action should take into account <see cref="ChemicalListDefinition"/>
        /// </summary>
        ChemList = 2,

        /// <summary>
        /// The action should take into account <see cref="ChemicalItemInfo"/>
        /// </summary>
        ChemEntry = 4,
        /// <summary>
        /// The action should take into account any Toolbox object, such as <see cref="IQsarToolboxObjectInfo"/>, <see cref="IProfilerToolboxObjectInfo"/>, or <see cref="IToolboxCalculatorInfo"/>
        /// </summary>
        ToolboxObject = 8
    }
}
