namespace Toolbox.General.Substance.QA
{
    /// <summary>
    /// Interface that represents <see cref="ISubstanceSource"/> extension that declares <see cref="SubstanceSourceType"/> of the source
    /// </summary>
    public interface ISubstanceSourceExtended : ISubstanceSource
    {
        /// <summary>
        /// Get <see cref="SubstanceSourceType"/> of the source
        /// </summary>
        SubstanceSourceType SourceType { get; }
    }
}
