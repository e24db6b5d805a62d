using System;

namespace Toolbox.Docking.Api.Objects
{
    /// <summary>
    /// The object information.
    /// </summary>
    [Serializable]
    public sealed class TbObjectId
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TbObjectId"/> class.
        /// </summary>
        /// <param name="caption">The human readable caption.</param>
        /// <param name="guid">The guid.</param>
        /// <param name="version">The version.</param>
        public TbObjectId(string caption, Guid guid, Version version)
        {
            Caption = caption;
            Guid = guid;
            Version = version;
        }

        /// <summary>
        /// The human readable caption.
        /// </summary>
        public string Caption { get; }

        /// <summary>
        /// The guid.
        /// </summary>
        public Guid Guid { get; }

        /// <summary>
        /// The version.
        /// </summary>
        public Version Version { get; }

        /// <summary>
        /// Returns a <see cref="string" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="string" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // For example, Caption "Model" with version 1.2 gives "Model (version 1.2) [" followed
            // by the Guid in its default lower-case hyphenated form and "]". A null Caption or
            // Version prints as empty text and does not throw.
            return $"{Caption} (version {Version}) [{Guid}]";
        }
    }
}
