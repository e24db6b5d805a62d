/*
 * Base for structure sets. It keeps the members in a list, enumerates them as IStructure and
 * derives a GUID identity from their content on first request. Subclasses supply RSmiles and
 * SubstanceType, and may override the indexer and Count.
 */
namespace RENDALOR.Toolbox.Server.Declarations.Substance.Set
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using global::Toolbox.General.Substance;
    using RENDALOR.Toolbox.Interfaces.Chemicals;

    /// <inheritdoc cref="IStructureSet"/>
    public abstract class AbstractSet<T> : IStructureSet where T : IStructure
    {
        ///<summary>
        /// Unique identifier of the structure set
        ///</summary>
        protected Guid UniqueIdentifier = Guid.Empty;

        ///<summary>
        /// Members of the set
        ///</summary>
        protected List<T> members;

        protected AbstractSet()
        {
            members = new List<T>();
        }

        protected AbstractSet(IEnumerable<T> elements)
        {
            // Copies the elements into a new list, so later changes to the source sequence do not
            // reach the set; a null sequence throws ArgumentNullException.
            members = new List<T>(elements);
        }

        /// <inheritdoc/>
        public abstract string RSmiles { get; }

        /// <inheritdoc/>
        public abstract global::Toolbox.General.Chemical.SubstanceType SubstanceType { get; }

        /// <inheritdoc cref="IStructureSet"/>
        public virtual T this[int index]
        {
            get { return this.members[index]; }
        }
        /// <inheritdoc cref="IEnumerable{IStructure}"/>
        public IEnumerator<IStructure> GetEnumerator()
        {
            // Cast boxes or converts each T to IStructure, because the constraint does not make T
            // a reference type, which interface covariance would require.
            return members.Cast<IStructure>().GetEnumerator();
        }
        /// <inheritdoc cref="IStructure"/>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <inheritdoc cref="IStructureSet"/>
        public virtual int Count
        {
            get { return members.Count; }
        }

        /// <inheritdoc cref="IStructure"/>
        public Guid UniqueId
        {
            get
            {
                // Guid.Empty means not yet computed. The GUID is cached after the first access, so
                // members changed afterwards do not alter it.
                if (this.UniqueIdentifier == Guid.Empty)
                {
                    var hasher = new System.Data.HashFunction.CityHash();
                    // Hashes the runtime type name followed by "Smiles:" plus each member's
                    // RSmiles; for example, a MetaboSet of CCO and O hashes
                    // "MetaboSetSmiles:CCOSmiles:O", so sets of different subclasses with equal
                    // members get different GUIDs.
                    this.UniqueIdentifier = CityHashSubstanceExtensions.ComputeGuid(hasher, this);
                }
                return UniqueIdentifier;
            }
        }
    }
}
