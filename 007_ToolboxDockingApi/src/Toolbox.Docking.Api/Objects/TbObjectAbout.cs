using System;
using System.Collections.Generic;
using System.Linq;

namespace Toolbox.Docking.Api.Objects
{
    /// <summary>
    /// Answer type from a request for description of the publisher, authors, purpose and donator
    /// of a C2PKI transformator module.
    /// </summary>
    [Serializable]
    public sealed class TbObjectAbout
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TbObjectAbout"/> class.
        /// </summary>
        /// <param name="description">The description.</param>
        /// <param name="donator">The donator.</param>
        /// <param name="disclaimer">The disclaimer.</param>
        /// <param name="authors">The authors.</param>
        /// <param name="url">The URL.</param>
        /// <param name="name">Name.</param>
        /// <param name="helpFile">The help file.</param>
        /// <param name="additionalInfo">The additional informations formatted by the answering module.</param>
        public TbObjectAbout(string description, string donator, string disclaimer, string authors, string url, string name, string helpFile, IEnumerable<TbObjectAboutTextPair> additionalInfo)
        {
            // All strings are stored as given and may be null; none of them is checked, Url and
            // HelpFile included.
            Description = description;
            Donator = donator;
            Disclaimer = disclaimer;
            Authors = authors;
            Url = url;
            Name = name;
            HelpFile = helpFile;
            // Unlike the list properties of the other types here, a null additionalInfo leaves
            // AdditionalInfo null rather than empty, so readers must check for null. Otherwise the
            // rows are copied once with ToList, keeping their order, and the pair objects are
            // shared.
            AdditionalInfo = additionalInfo?.ToList();
        }
        /// <summary>
        /// Name under which the modeling tool is usually known.
        /// </summary>
        public string Name { get; }
        /// <summary>
        /// Short descritpion of tool's purpose.
        /// </summary>
        public string Description { get; }
        /// <summary>
        /// The donator (authors) of the tool.
        /// </summary>
        public string Donator { get; }
        /// <summary>
        /// A disclaimer.
        /// </summary>
        public string Disclaimer { get; }
        /// <summary>
        /// Authors text.
        /// </summary>
        public string Authors { get; }
        /// <summary>
        /// A URL for an address where the tool is known.
        /// </summary>
        public string Url { get; }
        /// <summary>
        /// Additional info (one row beholds one feature only, label-value pair).
        /// </summary>
        public IReadOnlyList<TbObjectAboutTextPair> AdditionalInfo { get; }
        /// <summary>
        /// Maybe a name for an HTML file that is a documentation.
        /// </summary>
        public string HelpFile { get; }
    }

    /// <summary>
    /// One row of information.
    /// </summary>
    [Serializable]
    public sealed class TbObjectAboutTextPair
    {
        private readonly string _label;
        private readonly string _value;

        /// <summary>
        /// Initializes a new instance of the <see cref="TbObjectAboutTextPair"/> class.
        /// </summary>
        /// <param name="label">The row label.</param>
        /// <param name="value">The row value.</param>
        public TbObjectAboutTextPair(string label, string value)
        {
            // Plain backing fields behind get-only properties; label and value may be null.
            this._label = label;
            this._value = value;
        }

        /// <summary>
        /// Label.
        /// </summary>
        public string Label => _label;

        /// <summary>
        /// Value.
        /// </summary>
        public string Value => _value;
    }
}
