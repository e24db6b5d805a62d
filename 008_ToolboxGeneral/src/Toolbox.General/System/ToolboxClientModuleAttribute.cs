/*
 * Module attribute for client modules, which DeclaredModules can find when it searches for this
 * type.
 */
using Toolbox.General.Attributes;

namespace Toolbox.General.System
{
    public sealed class ToolboxClientModuleAttribute:ToolboxModuleAttribute
    {
        public ToolboxClientModuleAttribute(bool required, bool allowMultipleImlementations, string moduleName):base(required,allowMultipleImlementations,moduleName)
        {
        }
    }
}
