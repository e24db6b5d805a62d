/*
 * Sealed exception that both ToolboxEventLogger.Failure overloads ignore. The private constructor
 * supports deserialization.
 */
using System;
using System.Runtime.Serialization;

namespace Toolbox.General.System
{

    [Serializable()]
    public sealed class MessageException : Exception
    {
        public MessageException(string message) : base(message) { }
        private MessageException(
            SerializationInfo info, StreamingContext context) : base(info, context)
        { }
    }
}
