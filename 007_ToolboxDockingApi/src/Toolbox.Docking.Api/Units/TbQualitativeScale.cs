using System;
using System.Collections.Generic;

namespace Toolbox.Docking.Api.Units
{
    /// <summary>
    /// qualitative value scale family (set of labels).
    /// </summary>
    [Serializable]
    public abstract class TbQualitativeScale : TbScale
    {
        /// <summary>
        /// Set of label words.
        /// </summary>
        public IReadOnlyList<string> Labels { get; }
        /// <summary>
        /// A constructor for derived classes.
        /// </summary>
        /// <param name="name">Maybe a user-defined caption.</param>
        /// <param name="familyGroup">Maybe a user-defined family.</param>
        /// <param name="identity">An unique identifier for this scale.</param>
        /// <param name="labels">A set of labels.</param>
        protected TbQualitativeScale(string name, string familyGroup, Guid identity, IReadOnlyList<string> labels)
            : base(name, familyGroup, identity)
        {
            // Labels are copied in the given order, and no other ordering is stored, so for
            // TbOrdinalScale the list order is the ordering. Duplicates are kept, and a null
            // labels list throws ArgumentNullException.
            Labels = new List<string>(labels);
        }
    }
}
