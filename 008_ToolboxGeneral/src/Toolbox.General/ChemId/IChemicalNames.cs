using System.Collections.Generic;

namespace Toolbox.General.ChemId
{
    /// <summary>
    /// Implements IEquatable, so Equals(object) and GetHashCode should give results consistent with
    /// Equals(IChemicalNames).
    /// </summary>
    public interface IChemicalNames : global::System.IEquatable<IChemicalNames>
    {
        /// <summary>
        /// Chemical name (i.e. 2-methylpropane)
        /// </summary>
        string ChemicalName { get; }

        /// <summary>
        /// Identifier name (i.e. isobutane)
        /// </summary>
        string IupacName { get; }

        /// <summary>
        /// Enumeration of the alternative chemical identifiers (such as common names)
        /// </summary>
        IEnumerable<string> Synonims { get; }

        /// <summary>
        /// Enumeration all names and synonyms with the primary and secondary names at the top
        /// </summary>
        IEnumerable<string> AllNames { get; }
    }
}
