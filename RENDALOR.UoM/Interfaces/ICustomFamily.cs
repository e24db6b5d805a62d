namespace RENDALOR.UoM.Interfaces
{
    /// <summary>
    /// A family defined by a scale declaration (stored in the database).
    /// </summary>
    public interface ICustomFamily : IUnitFamily
    {
        /// <summary>
        /// Text of the declaration that defines the family; equal content means the same family.
        /// </summary>
        string DefiningContent { get; }
    }

    /// <summary>
    /// A custom family of a ratio scale.
    /// </summary>
    public interface IRatioFamily : ICustomFamily
    {
    }
}
