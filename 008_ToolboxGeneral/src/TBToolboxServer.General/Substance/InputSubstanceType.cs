using System;

namespace Toolbox.General.Substance
{
    /// <summary>
    /// Recommended to use types which should be allowed and understood by every regulator.
    /// These types are subset of <see cref="Toolbox.General.Chemical.SubstanceType"/>.
    /// </summary>
    [Serializable]
    public enum InputSubstanceType
    {
        Unknown = 0,
        MonoConstituent = 1,
        MultiConstituent = 2,
        Polymer = 3,
        Uvcb = 4,
        /// <summary>
        /// Kept at 255 so new types can take values 5 to 254 without renumbering stored ones.
        /// </summary>
        Other = 255,

        // The names the server declarations use, one for each type.
        Molecule = MonoConstituent,
        Mixture = MultiConstituent,
        UVCBSubstance = Uvcb
    }
}
