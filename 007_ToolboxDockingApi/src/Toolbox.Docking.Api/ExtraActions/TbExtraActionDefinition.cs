using System;

namespace Toolbox.Docking.Api.ExtraActions
{
    /// <summary>
    /// Definition of one extra action provided via Toolbox.
    /// </summary>
    [Serializable]
    public sealed class TbExtraActionDefinition
    {
        /// <summary>
        /// Constructor of a TbExtraActionDefinition instance.
        /// </summary>
        /// <param name="caption">A human readable caption.</param>
        /// <param name="guid">A global unique identifier.</param>
        /// <param name="clientModule">A toolbox module that has to be loaded into certain architecture context.</param>
        /// <param name="target">For what type of data is this action supported?</param>
        public TbExtraActionDefinition(string caption, Guid guid, TbExtraActionTarget target, string clientModule=null)
        {
            // The parameter order differs from the property order: target comes before the
            // optional clientModule, which is null when omitted. Nothing is validated, and Caption
            // may be null.
            Caption = caption;
            Guid = guid;
            ClientModule = clientModule;
            Target = target;
        }

        /// <summary>
        /// A human readable caption.
        /// </summary>
        public string Caption { get; }
        /// <summary>
        /// A global unique identifier.
        /// </summary>
        public Guid Guid { get; }
        /// <summary>
        /// A .NET assembly providing particular action driver class.
        /// </summary>
        public string ClientModule { get; }
        /// <summary>
        /// For what type of data is this action supported?
        /// </summary>
        public TbExtraActionTarget Target { get; }
    }
}
