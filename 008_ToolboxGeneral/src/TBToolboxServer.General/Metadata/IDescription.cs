using System;
using System.Collections.Generic;

namespace Toolbox.General.Metadata
{
    /// <summary>
    /// Interface that represents readonly part of description container, used in <see cref="EndpointTreeNodeDirectory.EdpData"/>
    /// </summary>
    public interface IDescription:IEquatable<IDescription>
    {
        /// <summary>
        /// Get all string metadata, for any chategory, which should be displayed
        /// </summary>
        IReadOnlyDictionary<string, IStringMetaData> StringDescription { get; }

        /// <summary>
        /// Get all numerical metadata, for any chategory, which should be displayed
        /// </summary>
        IReadOnlyDictionary<string, IDataMetaData> ValueDescription { get; }

        /// <summary>
        /// Enumerates the containing metadata.
        /// </summary>
        IEnumerable<IMetaData> AllMetaData { get; }
        /// <summary>
        /// Calculate metadata containing, because the <see cref="AllMetaData"/> return type is not <see cref="IReadOnlyCollection{T}"/>
        /// </summary>
        int MetaDataCount { get; }

        /// <summary>
        /// Enumerate names of all containing metadata
        /// </summary>
        IEnumerable<string> AllNames { get; }

        /// <summary>
        /// Tells whether the description holds no metadata, string or numeric. Use it instead of
        /// enumerating AllMetaData, which is only an IEnumerable and gives no count without a full
        /// pass.
        /// </summary>
        bool IsEmpty();

        /// <summary>
        ///   Calculate intersection of two <see cref="IDescription"/> 
        /// </summary>
        /// <param name="other">The <see cref="IDescription"/> to be intersected with current instance </param>
        IDescription Intersect(IDescription other);

        /// <summary>
        /// Calculate coverage of two <see cref="IDescription"/> 
        /// </summary>
        /// <param name="other">The <see cref="IDescription"/> to check for coverage </param>
        IDescription Coverage(IDescription other);

        /// <summary>
        ///  Check if all directly designed data (all pathes) is covered by another <see cref="IDescription"/>.
        /// </summary>
        /// <param name="other">The <see cref="IDescription"/> to check for coverage </param>
        bool Covers(IDescription other);

        /// <summary>
        ///  Check if all data which is not designed directly (all patterns) is covered by another <see cref="IDescription"/>.
        /// </summary>
        /// <param name="other">The <see cref="IDescription"/> to check for satisfaction </param>
        bool Satisfied(IDescription other);

        /// <summary>
        /// Check wether <paramref name="other"/> param is contained in the calling object
        /// </summary>
        /// <param name="other">The <see cref="IDescription"/> to check for containment </param>
        bool Contains(IDescription other);
    }
}
