using System;

namespace Toolbox.Docking.Api.Chemical
{
    /// <summary>
    /// Defines different types of a chemical substance.
    /// </summary>
    [Serializable]
    public enum ChemicalType
    {
        /// <summary>
        /// Not specified.
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// Monoconstituent substances.
        /// </summary>
        MonoConstituent,
        /// <summary>
        /// Multiconstituent substances.
        /// </summary>
        MultiConstituent,
        /// <summary>
        /// Polymers.
        /// </summary>
        Polymer,
        /// <summary>
        /// Substances of unknown or variable composition, complex reaction products or biological materials.
        /// </summary>
        Uvcb,
        /// <summary>
        /// Added by the QSAR Toolbox core. Use only if you know what you are doing. Chemical may represent a collection of
        /// metabolism products.
        /// </summary>
        MetaboliteSet = 100,
        /// <summary>
        /// Added by the QSAR Toolbox core. Use only if you know what you are doing. Chemical may represent a collection of
        /// tautomers.
        /// </summary>
        TautomericSet,
        /// <summary>
        /// Added by the QSAR Toolbox core. Use only if you know what you are doing. No other value is suitable for this
        /// situation.
        /// </summary>
        Other = 255
    }
}
