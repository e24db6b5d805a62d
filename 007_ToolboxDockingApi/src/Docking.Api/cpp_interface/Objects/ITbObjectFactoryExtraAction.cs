/*
 * Adds to a factory the extra actions it defines, as TbExtraActionDefinition entries.
 */
using System.Collections.Generic;
using Toolbox.Docking.Api.Control;
using Toolbox.Docking.Api.ExtraActions;

namespace Toolbox.Docking.Api.Objects
{
    public interface ITbObjectFactoryExtraAction : ITbObjectFactory
    {
        IEnumerable<TbExtraActionDefinition> GetExtraActions();
    }
}
