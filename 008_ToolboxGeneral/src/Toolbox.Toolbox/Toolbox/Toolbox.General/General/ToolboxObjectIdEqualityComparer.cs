using System.Collections.Generic;
using JetBrains.Annotations;
using Toolbox.General.Objects;

namespace Toolbox.General.Helper
{
    /// <summary>
    /// <para>Defines how <see cref="IToolboxObjectId"/> are evaluated to be the same:</para>
    /// <para>Same Guid. Nothing else is relevant, not names, not versions, nor properties</para>
    /// </summary>
    public class ToolboxObjectIdEqualityComparer<T> : IEqualityComparer<T> where T: IToolboxObjectId
    {
        /// <inheritdoc />
        public bool Equals(T x, T y)
        {
            // Two nulls are equal, and a null is never equal to a non-null. Only Guid is compared,
            // and GetHashCode must stay consistent with that.
            if (x == null && y == null)
                return true;
            return y != null && x != null && Equals(x.Guid, y.Guid);
        }

        /// <inheritdoc />
        public int GetHashCode([NotNull] T obj)
        {
            // obj must not be null. The hash uses Guid alone, matching Equals.
            return obj.Guid.GetHashCode();
        }
    }
}
