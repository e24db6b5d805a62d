using System;

namespace Toolbox.Docking.Api.Units
{
    /// <summary>
    /// An immutable data class for describing units that can be obtained from the answers of modeling controllers.
    /// </summary>
    [Serializable]
    public sealed class TbUnit
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TbUnit"/> class.
        /// </summary>
        /// <param name="familyName">Name of the family.</param>
        /// <param name="unit">The unit.</param>
        public TbUnit(string familyName, string unit)
        {
            // Stored without checks. TbUnit does not override Equals, so two instances with the
            // same family and unit strings are different objects to equality comparison and as
            // dictionary keys.
            this.FamilyName = familyName;
            this.Unit = unit;
        }

        /// <summary>
        /// Name of the family the unit belongs to.
        /// </summary>
        public string FamilyName { get; }
        /// <summary>
        /// The unit itself.
        /// </summary>
        public string Unit { get; }
    }
}
