/*
 * Lists the extra actions an object offers and runs one from its parameters, returning an
 * ExtraActionResult.
 */
using System.Collections.Generic;
using RENDALOR.Toolbox.Interfaces.ExtraActions;
using Toolbox.General.ExtraAction;

namespace RENDALOR.Toolbox.Interfaces.ToolboxObjects
{
    public interface IExtraActionProvider
    {
        ExtraActionResult ExecuteExtraAction(IExtraActionParameters parameters);

        IEnumerable<ExtraActionInfo> GetExtraActions();
    }
}
