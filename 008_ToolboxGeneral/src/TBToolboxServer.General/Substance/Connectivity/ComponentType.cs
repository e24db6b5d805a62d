namespace Toolbox.General.Substance.Connectivity
{
    /// <summary>
    /// Subset of <see cref="InfoItems.ComponentType"/> that are allowed when adding or removing component from a mixture.
    /// These types are subset on InfoItems.ComponentType that are allowed when adding or removing component from a mixture
    /// </summary>
    public enum ComponentType
    {
        /// <summary>
        /// Zero is unused, so a default-initialized value matches no member.
        /// </summary>
        Constituent = 1,
        Aditive = 2,
        Impurity = 3
    }
}
