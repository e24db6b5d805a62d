using System;

namespace Toolbox.Docking.Api.Units
{
    /// <summary>
    /// Quantitative scale (kilogram, meter, Kelvin...).
    /// </summary>
    [Serializable]
    public sealed class TbRatioScale : TbScale
    {
        /// <summary>
        /// Base unit of this quantitative ratio scale.
        /// </summary>
        public string BaseUnit { get; }

        /// <summary>
        /// A constructor for quantitative ratio scales.
        /// </summary>
        /// <param name="name">Maybe a user-defined caption.</param>
        /// <param name="familyGroup">Maybe a user-defined family.</param>
        /// <param name="identity">An unique identifier for this scale.</param>
        /// <param name="baseUnit">Base unit of this quantitative ratio scale.</param>
        public TbRatioScale(string name, string familyGroup, Guid identity, string baseUnit)
            : base(name, familyGroup, identity)
        {
            // Only null is rejected, and it raises ArgumentException rather than
            // ArgumentNullException. The copy constructor chains here and keeps Name, FamilyGroup
            // and Identity, so two scales can share one Identity with different base units. A null
            // fromScale throws NullReferenceException before this line is reached.
            BaseUnit = baseUnit ?? throw new ArgumentException("TbRatioScale base unit cannot be null!");
        }

        /// <summary>
        /// Copy constructor sets a diferent base unit.
        /// </summary>
        /// <param name="fromScale">A copied instance.</param>
        /// <param name="baseUnit">A new base unit.</param>
        public TbRatioScale(TbRatioScale fromScale, string baseUnit)
            : this(fromScale.Name, fromScale.FamilyGroup, fromScale.Identity, baseUnit) { }
    }
}
