namespace RENDALOR.UoM.Interfaces
{
    /// <summary>
    /// A unit expression.
    /// </summary>
    public interface IUnit
    {
        /// <summary>
        /// Unit expression ("mg/L", "h"; a label for qualitative units).
        /// </summary>
        string Unit { get; }
    }
}
