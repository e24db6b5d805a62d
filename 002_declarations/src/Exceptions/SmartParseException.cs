using System;
using System.Runtime.Serialization;
using System.Text;

namespace RENDALOR.MolGraph.Declarations.Exceptions
{
    /// <summary>
    /// Exception raised when parsing a SMARTS/SMILES expression fails
    /// </summary>
    [Serializable()]
    public class SmartParseException : Exception
    {
        /// <summary>
        /// The smiles is that produced the exception
        /// </summary>
        public string Smart { get; }

        /// <summary>
        /// The index of the exception
        /// </summary>
        public int Index { get; }

        /// <summary>
        /// Returns the original mesagge of the exception not altered by the way the new data is composed
        /// </summary>
        public  string InnerMessage => base.Message;

        /// <summary>
        /// The new message for the exception
        /// </summary>
        public override string Message
        {
            get
            {
                StringBuilder b = new StringBuilder();
                // Message is recomposed on every read from base.Message, Smart and Index, so it
                // always spans three lines. InnerMessage keeps the bare text for callers that
                // re-wrap the exception.
                b.AppendFormat("Error: {0}", base.Message);
                b.AppendFormat(Environment.NewLine);
                b.AppendFormat("Near: {0}", Smart);
                b.AppendFormat(Environment.NewLine);
                b.AppendFormat("Index: {0}", Index);
                return b.ToString();
            }
        }
       
        /// <summary>
        /// Constructor with standar parameters
        /// </summary>
        /// <param name="smart">The smiles expression which produces the error</param>
        /// <param name="message">The message of the exception</param>
        /// <param name="index">The index of the text  expression </param>
        public SmartParseException(string smart, string message, int index) : base(message)
        {
            Index = index;
            Smart = smart;
        }

        /// <summary>
        /// With a previous message it updateds the index
        /// </summary>
        /// <param name="inner">Inner exception</param>
        /// <param name="offset">Offset in the text</param>
        public SmartParseException(SmartParseException inner, int offset) : base(inner.InnerMessage, inner)
        {
            // The position is shifted into the coordinates of the enclosing text. For example, an
            // error at index 3 of a fragment that starts at offset 10 is reported at 13. The base
            // gets inner.InnerMessage rather than inner.Message, so the Error/Near/Index block is
            // not nested once per wrap.
            this.Index = inner.Index + offset;
            this.Smart = inner.Smart;
        }

        /// <summary>
        /// Special constructor for serialization of the exception
        /// </summary>
        /// <param name="info">Container of the previous exception</param>
        /// <param name="context">Serialization context</param>
        protected SmartParseException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            // These key names must match the ones written in GetObjectData. Renaming either side
            // breaks reading of data serialized before the change.
            Smart = info.GetString("SmartString");
            Index = info.GetInt32("Index");
        }
        /// <summary>
        /// Special access to unknown lements for serialization
        /// </summary>
        /// <param name="info">Serization iinfo</param>
        /// <param name="context">Serialization containr</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base class stores its standard exception fields first. The protected constructor
            // reads them back through base(info, context).
            base.GetObjectData(info, context);
            info.AddValue("SmartString", Smart);
            info.AddValue("Index", Index);
        }
    }
}
