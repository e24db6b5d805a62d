using System;

namespace Toolbox.General.Substance.Storage
{
    /// <summary>
    /// Provides all substance serialization constants
    /// </summary>
    public static class SubstanceSerializationConsts
    {
        /// <summary>
        /// Minimum value definition in the outcome component
        /// </summary>
        public const string ComponentMinValue = "min_value";

        /// <summary>
        /// Minimum qualifier for the component
        /// </summary>
        public const string ComponentMinQalifier = "min_qualifier";

        /// <summary>
        /// Definition of max value in the outcome component json
        /// </summary>
        public const string ComponentMaxValue = "max_value";

        /// <summary>
        /// Component max qualifier
        /// </summary>
        public const string ComponentMaxQualifier = "max_qualifier";

        /// <summary>
        /// Unit of the element
        /// </summary>
        public const string ComponentUnit = "unit";

        /// <summary>
        /// Typical value in substance component
        /// </summary>
        public const string ComponentTypicalValue = "typical_value";

        /// <summary>
        /// Component typical qualifier
        /// </summary>
        public const string ComponentTypicalQualifier = "typical_qualifier";
        /// <summary>
        /// Typical unit in the component
        /// </summary>
        public const string ComponentTypicalUnit = "typical_unit";

        /// <summary>
        /// Interpreted substance
        /// </summary>
        public const string ComponentSubstance = "substance";

        /// <summary>
        /// Serialized composition definition
        /// </summary>
        public const string Composition = "composition";

        /// <summary>
        /// Maximum of the compositions
        /// </summary>
        public const string CompositionMax = "max";

        /// <summary>
        /// Minimum value of the composition
        /// </summary>
        public const string CompositionMin = "min";

        /// <summary>
        /// Unit of the composition
        /// </summary>
        public const string CompositionUnit = "unit";

        /// <summary>
        /// Constituents definition in the composition
        /// </summary>
        public const string CompositionConstituents = "constituents";

         /// <summary>
         /// Additivies definition
         /// </summary>

        public const string CompositionAditivies = "additives";

        /// <summary>
        /// Impirities definition
        /// </summary>
        public const string CompositionImpurities = "impurities";

        /// <summary>
        /// Names defintion in serialized substance
        /// </summary>
        public const string ChemicalNames = "chemical_names";

        /// <summary>
        /// Name definition in serialized substance
        /// </summary>
        public const string ChemicalNamesName = "name";

        /// <summary>
        /// Iupac name definition in the serialized substance
        /// </summary>
        public const string ChemicalNamesIupac = "iupac_name";

        /// <summary>
        /// Synonims definition in the serialized substance
        /// </summary>
        public const string ChemicalNamesSynonims = "synonyms";

        /// <summary>
        /// Identifiers of the serialized substance
        /// </summary>
        public const string ChemicalIds = "identifiers";

        /// <summary>
        /// Numerical identifiers definition
        /// </summary>
        public const string ChemicalIdsNumerical = "numerical";

        /// <summary>
        /// Textual substance identifiers
        /// </summary>
        public const string ChemicalIdsTextual = "textual";

        /// <summary>
        /// Id of the serialized substance
        /// </summary>
        public const string ChemicalIdsId = "id";

        /// <summary>
        /// Value of the oserialized substance
        /// </summary>
        public const string ChemicalIdsValue = "value";

        /// <summary>
        /// Identifier of the substance in the serialized json substance
        /// </summary>
        public const string SubstanceId = "substance_id";

        /// <summary>
        /// Smiles code definition in the serialized substance
        /// </summary>
        public const string SubstanceSmiles = "smiles";

        /// <summary>
        /// Type of the substance
        /// </summary>
        public const string SubstanceType = "substance_type";
    }
}
