/*
 * Converts between the API flags TbExtraActionTarget and the domain flags
 * ToolboxPluginBindingTarget. Chemical maps to ChemEntry and ToolboxObject maps to ToolboxObject
 * in both directions, and the converted flags are ORed together.
 */
using System;
using Toolbox.Docking.Api.ExtraActions;

namespace Toolbox.General.Plugin
{
    public static class ExtraActionTargetHelper
    {
        public static ToolboxPluginBindingTarget ToDomainBindingTarget(this TbExtraActionTarget actionTarget)
        {
            // Starts from NonSpecific and adds one domain flag for each API flag that is present.
            var bindingTarget = ToolboxPluginBindingTarget.NonSpecific;
            if(actionTarget.HasFlag(TbExtraActionTarget.Chemical))
                bindingTarget |= ToolboxPluginBindingTarget.ChemEntry;
            if(actionTarget.HasFlag(TbExtraActionTarget.ToolboxObject))
                bindingTarget |= ToolboxPluginBindingTarget.ToolboxObject;
            // The value is rejected if it has any bit above the two lowest. For example, 4 | 3 =
            // 7, which is not 3, so it throws, while 0 to 3 pass. This check runs only after the
            // flags have been collected.
            if(((int)actionTarget | 3) != 3)
                throw new ArgumentOutOfRangeException(nameof(actionTarget), actionTarget, null);
            return bindingTarget;
        }

        public static TbExtraActionTarget ToApiBindingTarget(this ToolboxPluginBindingTarget actionTarget)
        {
            // Starts from zero, so a domain value with neither flag gives an empty API target.
            var bindingTarget = (TbExtraActionTarget)0;
            if(actionTarget.HasFlag(ToolboxPluginBindingTarget.ChemEntry))
                bindingTarget |= TbExtraActionTarget.Chemical;
            if(actionTarget.HasFlag(ToolboxPluginBindingTarget.ToolboxObject))
                bindingTarget |= TbExtraActionTarget.ToolboxObject;
            return bindingTarget;
        }
    }
}
