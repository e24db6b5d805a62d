namespace RENDALOR.Toolbox.Server.Declarations.Substance.Set
{
    using System.Linq;
    using global::Toolbox.General.Chemical;
    using System.Collections.Generic;

    /// <summary>
    /// RSmiles is the stored mixture string, not any member's. Id stays null for a set built
    /// without one until it is assigned.
    /// </summary>
    public class MixtureSet : AbstractSet<Smiles>, IPersistedSet
    {
        /// <summary>
        /// The mixture SMILES (not representative)
        /// </summary>
        private readonly string _smilesOfMixture;

        private int? _id;

        /// <summary>
        /// Constructs mixture set from database data
        /// </summary>
        /// <param name="id">database ID of the set</param>
        /// <param name="smiles">the mixture SMILES (not representative)</param>
        public MixtureSet(int id, string smiles)
        {
            // This constructor adds no members, so Count is 0 and ToSMILESArray returns an empty
            // array.
            this._id = id;
            this._smilesOfMixture = smiles;
        }

        /// <summary>
        /// Constructs mixture with known members
        /// </summary>
        /// <param name="id">database ID of the set</param>
        /// <param name="smiles">the mixture SMILES (not representative)</param>
        /// <param name="elements">member substances of the set</param>
        public MixtureSet(int id, string smiles, IEnumerable<Smiles> elements) : base(elements)
        {
            this._id = id;
            this._smilesOfMixture = smiles;
        }

        /// <summary>
        /// Constructs mix from substance that are expected to be persisted afterwards
        /// </summary>
        /// <param name="smiles">the mixture SMILES (not representative)</param>
        /// <param name="elements">member substances of the set</param>
        public MixtureSet(string smiles, IEnumerable<Smiles> elements) : base(elements)
        {
            _smilesOfMixture = smiles;
        }

        private int CountElements()
        {
            return members.Count;
        }

        /// <inheritdoc/>
        public override string RSmiles
        {
            get { return _smilesOfMixture; }
        }

        public override SubstanceType SubstanceType
        {
            get { return SubstanceType.Mixture; }
        }

        public int? Id
        {
            get { return _id; }
            set { _id = value; }
        }
        
        /// <inheritdoc/>
        public override int Count
        {
            get { return CountElements(); }
        }

        /// <summary>
        /// Typed indexer over the same list as the base indexer.
        /// </summary>
        public Smiles this[int index]
        {
            get => base[index];
        }

        /// <summary>
        /// Converts the members of mixture to SMILES strings
        /// </summary>
        /// <returns>SMILES string split into array of strings</returns>
        public string[] ToSMILESArray()
        {
            // The array holds one SMILES per member, in member order.
            var array = new string[Count];

            for (int i = 0; i < array.Length; i++)
            {
                array[i] = this[i].RSmiles;
            }

            return array;
        }

        /// <summary>
        /// Extends not persisted instance of mixture to enumerate mixture components and eventualy persist them
        /// </summary>
        /// <returns>next item</returns>
        public new IEnumerator<Smiles> GetEnumerator()
        {
            // This typed enumerator is used only when the static type is MixtureSet; through
            // IStructureSet the base enumerator runs. Select yields the members without handing
            // out the list itself.
            IEnumerable<Smiles> me = members.Select(x => x);

            return me.GetEnumerator();
        }
    }
}
