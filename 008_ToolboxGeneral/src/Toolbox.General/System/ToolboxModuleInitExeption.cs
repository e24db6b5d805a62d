/*
 * Sealed exception carrying only a message, for module initialization errors.
 */
using System;

namespace Toolbox.General.System
{

    [Serializable()]
    public sealed class ToolboxModuleInitExeption : Exception
    {
        public ToolboxModuleInitExeption(string message): base(message) { }
    }
}
