using System.Collections.Generic;

namespace Toolbox.General.Objects
{
    /// <summary>
    /// Interface defining information about an <see cref="IToolboxObjectInfo"/>
    /// </summary>
    public interface ITbObjectAbout
    {
        /// <summary>
        /// Display name of the object.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Free-text description shown with the name.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Who provided the object to the Toolbox.
        /// </summary>
        string Donator { get; }

        /// <summary>
        /// Disclaimer text to show with the object.
        /// </summary>
        string Disclaimer { get; }

        /// <summary>
        /// Authors of the obejct
        /// </summary>
        string Authors { get; }

        /// <summary>
        /// Online help URL.
        /// </summary>
        string Url { get; }

        /// <summary>
        /// Additional information as a list of pairs of header and details.
        /// </summary>
        IReadOnlyList<AboutTextPair> AdditionalInfo { get; }

        /// <summary>
        /// Name of an help file for the object
        /// </summary>
        string HelpFile { get; }
    }
}
