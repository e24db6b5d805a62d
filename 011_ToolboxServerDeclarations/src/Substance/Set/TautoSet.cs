/*
 * A group of tautomer SMILES with a representative SMILES, the SMILES it came from and an optional
 * database ID; its substance type is always MixTauto.
 */
namespace RENDALOR.Toolbox.Server.Declarations.Substance.Set
{
    using System.Collections.Generic;

    public class TautoSet : AbstractSet<Smiles>, IPersistedSet
    {
        /// <inheritdoc/>
        public override string RSmiles
        {
            get { return this._repSMiles; }
        }

        /// <inheritdoc/>
        public override global::Toolbox.General.Chemical.SubstanceType SubstanceType
        {
            get { return global::Toolbox.General.Chemical.SubstanceType.MixTauto; }
        }

        /// <inheritdoc/>
        public int? Id
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// The tautomer representative SMILES
        /// </summary>
        private string _repSMiles;

        /// <summary>
        /// Null until the set has a database ID; the second constructor leaves it null and the Id
        /// setter can assign it later.
        /// </summary>
        private int? _id;

        public Smiles OriginSmiles { get; private set; }

        /// <summary>
        /// For sets loaded with a known database ID.
        /// </summary>
        public TautoSet(int id, string representative, Smiles origin, IEnumerable<Smiles> elements) : base(elements)
        {
            this._id = id;
            // The representative is not part of UniqueId, which hashes only the type name and
            // member SMILES.
            this._repSMiles = representative;
            OriginSmiles = origin;
        }

        public TautoSet(string representative, Smiles origin, IEnumerable<Smiles> elements) : base(elements)
        {
            _id = null;
            this._repSMiles = representative;
            OriginSmiles = origin;
        }
    }
}
