/*
 * Abstract registered substance identified by a settable Guid, which also serves as UniqueId and
 * Hash. It keeps an optional set of names that are not persisted. RSmiles exposes the structure
 * SMILES.
 */
using System;
using System.Collections.Generic;
using Toolbox.General.Chemical;
using Toolbox.General.Objects;
using RENDALOR.Toolbox.Interfaces.Chemicals;

namespace RENDALOR.Toolbox.Server.Declarations.Substance.Quantitative
{
    /// <summary>
    /// Defines a mono or multi constituent substance and provides all identifier and names.
    /// <remarks>All intended substance are of connectivity node level.</remarks>
    /// </summary>
    public abstract class RegisteredSubstance : ToolboxSubstance<Smiles>, IStructure, global::Toolbox.General.Substance.ITypedChemical
    {
        private static readonly IEnumerable<string> EmptyNames = new string[0];
        /// <summary>
        /// Stays null until the first AddNotPersistedNames call creates it.
        /// </summary>
        HashSet<string> _notPersistedNames;

        protected RegisteredSubstance(int cas, Smiles smiles, SubstanceType subtype) : base(cas, smiles)
        {
            SubstanceType = subtype;
        }


        public Guid UniqueId => Id;


        public Guid Id { get; set; }

        public string RSmiles => StructureAsSmiles;


        public IEnumerable<string> NotPersistedNames
        {
            get
            {
                // Falls back to a shared empty array, so callers never get null.
                var n = _notPersistedNames;
                return n ?? EmptyNames;
            }
        }

        public void AddNotPersistedNames(IEnumerable<string> nonPersistedNames)
        {
            if (_notPersistedNames == null) _notPersistedNames = new HashSet<string>();
            // The HashSet drops duplicates: adding a and b, then b and c, leaves three names. A
            // null argument makes UnionWith throw.
            _notPersistedNames.UnionWith(nonPersistedNames);
        }



        /// <summary>
        /// Hash returns Id, so assigning a new Id also changes the hash.
        /// </summary>
        public override Guid Hash => Id;
    }
}
