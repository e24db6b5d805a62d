/*
 * Marker attribute with no members, allowed only on methods.
 */
using System;

namespace Toolbox.General.System
{

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ToolboxServiceAttribute : Attribute
    {
    }
}
