using System;
using Toolbox.General.Data;

namespace Toolbox.General.Metadata
{
    /// <summary>
    /// Named metadata that can be compared for equality and sorted.
    /// </summary>
    public interface IMetaData : INamedField, IEquatable<IMetaData>, IComparable<IMetaData>
    {
        /// <summary>
        /// Get an order of the <see cref="IMetaData"/> instance between all <see cref="IData"/>s 
        /// </summary>
        int TypeOrder { get; }
    }
}
