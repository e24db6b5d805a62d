/*
 * Marker attribute with no members, allowed only on assemblies.
 */
using System;

namespace Toolbox.General.System
{
    [AttributeUsage(AttributeTargets.Assembly)]
    public class AssemblyToolboxModuleAttribute : Attribute
    {

    }
}
