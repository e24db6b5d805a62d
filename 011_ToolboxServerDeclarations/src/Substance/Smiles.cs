namespace RENDALOR.Toolbox.Server.Declarations.Substance
{
    using System;
    using System.Data.HashFunction;
    using RENDALOR.Toolbox.Interfaces.Chemicals;
    using global::Toolbox.General.Substance;

    /// <summary>
    /// Represents a chemical structure in SMILES representation (<see cref="http://en.wikipedia.org/wiki/Simplified_molecular-input_line-entry_system">SMILES description at Wikipedia.</see>).
    /// </summary>
    public class Smiles : IStructure, ITypedChemical, IEquatable<Smiles>
    {
        /// <summary>
        /// Additional identifier of the instance
        /// </summary>
        private Guid _identity;

        /// <summary>
        /// Gets the Smiles value.
        /// </summary>
        public string Value { get; protected set; }

        /// <summary>
        /// Gets the Id of the SMILES.
        /// </summary>
        public int? Id { get; set; }
        
        ///<summary>
        ///Initializes instance of the structure
        ///</summary>
        protected Smiles()
        {
            _identity = Guid.Empty;
        }
        
        /// <summary>
        /// The initializer of the instance.
        /// </summary>
        /// <param name="smiles">SMILES obtained from an existing instance</param>
        public Smiles(Smiles smiles) : this()
        {
            // The cached UniqueId is not copied; the copy recomputes it from RSmiles on first use.
            this.Value = smiles.Value;
            this.Id = smiles.Id;
        }

        /// <summary>
        /// The initializer of the instance.
        /// </summary>
        /// <param name="smiles">SMILES as string.</param>
        public Smiles(string smiles) : this()
        {
            this.Value = smiles;
        }

        /// <summary>
        /// The initializer of the instance.
        /// </summary>
        /// <param name="id">Id of the SMILES.</param>
        /// <param name="smiles">SMILES as string.</param>
        public Smiles(int id, string smiles) : this(smiles)
        {
            Id = id;
        }
        
        public virtual string RSmiles { 
        	get
        	{
        		return this.Value;
        	}
        }
        
        public global::Toolbox.General.Chemical.SubstanceType SubstanceType {
            get { return global::Toolbox.General.Chemical.SubstanceType.MonoConstituent; }
        }
        
        public bool Equals(Smiles other)
        {
            // Ids decide only when both sides have one, so two SMILES with different Ids are
            // unequal even if their strings match. Otherwise the strings are compared.
            if (Id.HasValue && other.Id.HasValue)
            {
                return Id == other.Id;
            }
            else
            {
                return this.RSmiles == other.RSmiles;
            }
        }

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            // Hashes the SMILES text; a null RSmiles gives 0.
            return RSmiles?.GetHashCode() ?? 0;
        }

        /// <inheritdoc/>
        public Guid UniqueId
        {
            get
            {
                // Guid.Empty marks the identity as not computed. The 128-bit CityHash of RSmiles
                // is computed once and cached, so a later change to Value does not change it.
                if (_identity == Guid.Empty)
                {
                    var hasher = new CityHash(128);
                    _identity = hasher.ComputeHashGuid(RSmiles);
                }
                return _identity;
            }
        }
    }
}
