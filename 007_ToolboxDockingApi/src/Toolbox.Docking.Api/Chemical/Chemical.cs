using System;

namespace Toolbox.Docking.Api.Chemical
{
    /// <summary>
    /// Chemical model core. ToDictionary returning and FromDictionary accepting factories can be
    /// designed outside the core of the data model.
    /// </summary>
    [Serializable]
    public sealed class Chemical
    {
        /// <summary>
        /// Initializes a new immutable instance of the Chemical class.
        /// </summary>
        /// <param name="uniqueId">Globally unique identification of the chemical substance.</param>
        /// <param name="substanceType">Type of the substance at hand.</param>
        /// <param name="smiles">An SMILES representation of the chemical substance.</param>
        public Chemical( Guid uniqueId, ChemicalType substanceType, string smiles)
        {
            // Values are stored with no checks, so a null SMILES is accepted. ChemicalType is a
            // plain enum, so any integer cast to it passes as well, including values between Uvcb
            // and MetaboliteSet that have no name.
            UniqueId = uniqueId;
            ChemicalType = substanceType;
            Smiles = smiles;
        }

        /// <summary>
        /// Globally unique identification of the chemical substance.
        /// </summary>
        public Guid UniqueId { get; }
        /// <summary>
        ///  Type of the chemical substance at hand.
        /// </summary>
        public ChemicalType ChemicalType { get; }
        /// <summary>
        /// An SMILES representation of the chemical substance.
        /// </summary>
        public string Smiles { get; }
    }
}
