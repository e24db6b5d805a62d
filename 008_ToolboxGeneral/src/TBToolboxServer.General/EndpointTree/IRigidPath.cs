using System;
using System.Collections.Generic;

namespace Toolbox.General.EndpointTree
{
    /// <summary>
    /// Interface of path, which can be used as Dictionary key.
    /// </summary>
    public interface IRigidPath : IReadOnlyList<string>, IEquatable<IRigidPath>, IEquatable<IReadOnlyList<string>>
    {
        /// <summary>
        /// Checks whether <paramref name="other"/> is contained in the path represented by calling object.
        /// </summary>
        /// <param name="other">The <see cref="IRigidPath"/> object to check.</param>
        bool Contains(IRigidPath other);
    }
}
