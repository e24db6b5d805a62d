using System;
using System.Collections.Generic;

namespace Toolbox.Docking.Api.Units
{
    /// <summary>
    /// unordered categorial scale (sex of rats, type of cancer...).
    /// </summary>
    [Serializable]
    public sealed class TbNominalScale : TbQualitativeScale
    {
        /// <summary>
        /// A constructor for nominal category values that have no intrinsic ordering, and are thus
        /// refereced just by their IDs.
        /// </summary>
        /// <param name="name">Maybe a user-defined caption.</param>
        /// <param name="familyGroup">Maybe a user-defined family.</param>
        /// <param name="identity">An unique identifier for this scale.</param>
        /// <param name="labels">A set of labels.</param>
        public TbNominalScale(string name, string familyGroup, Guid identity, IReadOnlyList<string> labels) : base(name, familyGroup, identity, labels) { }
    }
}
