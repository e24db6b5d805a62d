using System;

namespace Toolbox.Docking.Api.Objects
{
    /// <summary>
    /// A Toolbox transformators individual information subpackage returned by the catalog.
    /// </summary>
    [Serializable]
    public abstract class TbObjectInfo
    {
        /// <summary>
        /// A constructor for the basic data for all toolbox transformators.
        /// </summary>
        /// <param name="flags">Management flags.</param>
        protected TbObjectInfo(TbObjectInfoFlags flags)
        {
            // This is the only state shared by all transformator info types. Derived constructors
            // set their own fields after this line runs.
            ObjectFlags = flags;
        }

        /// <summary>
        /// Management flags.
        /// </summary>
        public TbObjectInfoFlags ObjectFlags { get;  }
    }
}
