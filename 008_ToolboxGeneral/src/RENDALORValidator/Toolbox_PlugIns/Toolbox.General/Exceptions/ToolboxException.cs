/*
 * Serializable base exception with message and inner-exception constructors; the parameterless one
 * is protected, so only subclasses can use it.
 */
using System;

namespace Toolbox.General.Exceptions
{
    [Serializable]
    public class ToolboxException : Exception
    {
        protected ToolboxException()
        {
        }

        public ToolboxException(string message) : base(message)
        {
        }

        public ToolboxException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
