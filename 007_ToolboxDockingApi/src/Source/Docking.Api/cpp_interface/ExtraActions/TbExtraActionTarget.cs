using System;

namespace Toolbox.Docking.Api.ExtraActions
{

    /// <summary>
    /// Bit flags: Chemical | ToolboxObject = 3 targets both. HasFlag(NonSpecific) is always true
    /// because it is 0, so test it with ==.
    /// </summary>
    [Serializable]
    [Flags]
    public enum TbExtraActionTarget
    {
        /// <summary>
        /// class TbExtraActionTarget:: NonSpecific - extra action do not work with any chemical or object.
        /// </summary>
		NonSpecific = 0,

        /// <summary>
        /// class TbExtraActionTarget::Chemical - extra action work for chemical.
        /// </summary>
		Chemical = 1,

        /// <summary>
        /// class TbExtraActionTarget::ToolboxObject - extra action work for toolbox object.
        /// </summary>
		ToolboxObject = 2
    }
}
