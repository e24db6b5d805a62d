namespace Toolbox.General.Substance.Storage
{
    /// <summary>
    /// Provides checks for substance containers
    /// </summary>
    public interface ISimpleSubstanceChecker
    {
        /// <summary>
        /// Checks whether the provided data match the substece pattern
        /// </summary>
        /// <param name="json">data passed for testing</param>
        /// <returns>true whether a data stored in the json string match substance containet</returns>
        bool IsSubstance(string json);
    }
}
