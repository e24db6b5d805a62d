namespace RENDALOR.Toolbox.Qsars.Serialization.Common
{
    /// <summary>
    /// A chemical set package that uses a <see cref="QsarSetSerializable"/>.
    /// </summary>
    public interface IQsarChemicalSetSerializable
    {
        /// <summary>
        /// The chemical set package.
        /// </summary>
        QsarSetSerializable ChemicalSet { get; set; }
    }
}
