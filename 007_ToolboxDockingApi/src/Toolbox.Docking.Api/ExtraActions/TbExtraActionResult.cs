using System;

namespace Toolbox.Docking.Api.ExtraActions
{
    /// <summary>
    /// Result of execution of a standalone extra action.
    /// </summary>
    [Serializable]
    public sealed class TbExtraActionResult
    {
        /// <summary>
        /// Constructor taking all three values into account.
        /// </summary>
        /// <param name="result">C# bool in numeric coding.</param>
        /// <param name="payload">A payload of string type.</param>
        /// <param name="explainer">An human readable explainer.</param>
        public TbExtraActionResult(int result, string payload, string explainer)
        {
            // Stored as given. Result is an int, so values other than 0 and 1 are not rejected.
            Result = result;
            Payload = payload;
            Explainer = explainer;
        }
        /// <summary>
        /// An human readable explainer.
        /// </summary>
        public string Explainer { get; }
        /// <summary>
        /// C# bool in numeric coding.
        /// </summary>
        public int Result { get; }
        /// <summary>
        /// A payload of string type.
        /// </summary>
        public string Payload { get; }
        /// <summary>
        /// A constructor of an empty result.
        /// </summary>
        /// <returns>An empty result.</returns>
        public static TbExtraActionResult EmptyResult()
        {
            // Each call builds a new instance with Result 0 and empty strings, so Payload and
            // Explainer are never null on this path.
            return new TbExtraActionResult(0, string.Empty, string.Empty);
        }
    }
}
