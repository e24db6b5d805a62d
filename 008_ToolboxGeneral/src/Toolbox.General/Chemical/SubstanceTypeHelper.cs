/*
 * Defines the substance kinds and the extension methods that convert them to and from the docking
 * API's ChemicalType, produce display labels and say whether metabolism may be applied. The two
 * converters are mirror-image switches, so a value that maps out also maps back to itself. The
 * aliases at the end of the enum reuse existing numbers rather than adding new values, so every
 * switch here handles each alias exactly as it handles its target.
 */
using System;
using Toolbox.Docking.Api.Chemical;

namespace Toolbox.General.Chemical {
    /// <summary>
    /// The values are explicit, and a zero-initialised field or default(SubstanceType) reads as
    /// Unknown.
    /// </summary>
    [Serializable]

    public enum SubstanceType {
        /// <summary>
        /// Substance type was not specified.
        /// </summary>
        Unknown = 0,
        MonoConstituent = 1,
        MultiConstituent = 2,
        Polymer = 3,
        Uvcb = 4,
        /// <summary>
        /// A multi constituent substance with additives.
        /// </summary>
        MixturePlusAdds = 5,
        MetaboliteSet = 100,
        TautomericSet = 101,
        Other = 255,

        // Other names of the types above.
        NotAssigned = Unknown,
        /// <summary>
        /// Each alias has the same number as its target, so Molecule == MonoConstituent is true and
        /// a switch cannot tell the two apart.
        /// </summary>
        Molecule = MonoConstituent,
        Mixture = MultiConstituent,
        UVCBSubstance = Uvcb,
        Metabolite = MetaboliteSet,
        MixTauto = TautomericSet,
    }

    public static class SubstanceTypeHelper {
        /// <summary>
        /// Maps each member that has a ChemicalType counterpart of the same name. MixturePlusAdds
        /// (5) has no case, so it throws ArgumentOutOfRangeException, as does any unnamed cast
        /// value such as (SubstanceType)42.
        /// </summary>
        public static ChemicalType ToChemicalType(this SubstanceType substType) {
            switch (substType) {
                case SubstanceType.Unknown:
                    return ChemicalType.Unknown;
                case SubstanceType.MonoConstituent:
                    return ChemicalType.MonoConstituent;
                case SubstanceType.MultiConstituent:
                    return ChemicalType.MultiConstituent;
                case SubstanceType.Polymer:
                    return ChemicalType.Polymer;
                case SubstanceType.Uvcb:
                    return ChemicalType.Uvcb;
                case SubstanceType.MetaboliteSet:
                    return ChemicalType.MetaboliteSet;
                case SubstanceType.TautomericSet:
                    return ChemicalType.TautomericSet;
                case SubstanceType.Other:
                    return ChemicalType.Other;
                default:
                    throw new ArgumentOutOfRangeException("substType", substType, null);
            }
        }

        /// <summary>
        /// Inverse of ToChemicalType: for the eight mapped members,
        /// FromChemicalType(ToChemicalType(x)) == x, and any other ChemicalType value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static SubstanceType FromChemicalType(this ChemicalType chemType) {
            switch (chemType) {
                case ChemicalType.Unknown:
                    return SubstanceType.Unknown;
                case ChemicalType.MonoConstituent:
                    return SubstanceType.MonoConstituent;
                case ChemicalType.MultiConstituent:
                    return SubstanceType.MultiConstituent;
                case ChemicalType.Polymer:
                    return SubstanceType.Polymer;
                case ChemicalType.Uvcb:
                    return SubstanceType.Uvcb;
                case ChemicalType.MetaboliteSet:
                    return SubstanceType.MetaboliteSet;
                case ChemicalType.TautomericSet:
                    return SubstanceType.TautomericSet;
                case ChemicalType.Other:
                    return SubstanceType.Other;
                default:
                    throw new ArgumentOutOfRangeException("chemType", chemType, null);
            }
        }

        /// <summary>
        /// Returns a display label and, unlike the converters, does not throw. Unmatched values
        /// fall through to Enum.ToString, so MixturePlusAdds yields "MixturePlusAdds" and
        /// (SubstanceType)42 yields "42".
        /// </summary>
        public static String SubstanceTypeToString(this SubstanceType type) {
            switch (type) {
                case SubstanceType.Unknown:
                    return "Unspecified";
                case SubstanceType.MonoConstituent:
                    return "Mono constituent";
                case SubstanceType.MultiConstituent:
                    return "Multi constituent";
                case SubstanceType.Polymer:
                    return "Polymer";
                case SubstanceType.Uvcb:
                    return "UVCB";
                case SubstanceType.MetaboliteSet:
                    return "Transformation products";
                case SubstanceType.TautomericSet:
                    return "Tautomers";
                case SubstanceType.Other:
                    return "Other";
            }
            return type.ToString();
        }

        /// <summary>
        /// True for every value except Polymer and Uvcb (UVCBSubstance is the same value as Uvcb),
        /// so Unknown, MixturePlusAdds and unnamed values all return true.
        /// </summary>
        public static bool CanApplyMetabolism(this SubstanceType sType)
        {
            return sType != SubstanceType.Polymer && sType != SubstanceType.Uvcb;
        }
    }
}
