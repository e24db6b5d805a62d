/*
 * Exception type with the usual constructors, so callers can attach a message and the exception
 * that caused it.
 */
using System;
using System.Runtime.Serialization;

namespace RENDALOR.MolGraph.Exceptions
{
    /// <summary>
    /// A molecule could not be built or changed.
    /// </summary>
    [Serializable]
    public class MoleculeInitException : Exception
    {
        public MoleculeInitException()
        {
        }

        public MoleculeInitException(string message) : base(message)
        {
        }

        public MoleculeInitException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Rebuilds the exception from serialized data; derived types call it so the Serializable
        /// attribute works.
        /// </summary>
        protected MoleculeInitException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
