/*
 * Runs an extra action on a basket, chosen by its Guid and given a command number and a payload
 * string.
 */
using System;
using Toolbox.Docking.Api.Control;
using Toolbox.Docking.Api.ExtraActions;

namespace Toolbox.Docking.Api.Objects
{
    public interface ITbObjectExtraAction : ITbObject, IDisposable
    {
        TbExtraActionResult ExecuteExtraAction(Guid action, int command, string payload, ITbBasket target);
    }
}
