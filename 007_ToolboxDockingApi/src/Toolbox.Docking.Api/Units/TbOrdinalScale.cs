using System;
using System.Collections.Generic;

namespace Toolbox.Docking.Api.Units
{
    /// <summary>
    /// Ordered categorial scale (positive, equivocal, negative...).
    /// </summary>
    [Serializable]
    public sealed class TbOrdinalScale : TbQualitativeScale
    {
        /// <summary>
        /// A constructor for category beans with ordering.
        /// </summary>
        /// <param name="name">Maybe a user-defined caption.</param>
        /// <param name="familyGroup">Maybe a user-defined family.</param>
        /// <param name="identity">An unique identifier for this scale.</param>
        /// <param name="labels">A set of labels.</param>
        public TbOrdinalScale(string name, string familyGroup, Guid identity, IReadOnlyList<string> labels) : base(name, familyGroup, identity, labels) { }
    }
}
