namespace RENDALOR.Toolbox.Server.Declarations.ResultProviders
{
    /// <summary>
    /// Interface for providers that can be cloned, they should be recreated
    /// for any reusage in pipelines
    /// </summary>
    public interface ICloneableProvider
    {
        /// <summary>
        /// Clones the specified new parent.
        /// </summary>
        /// <param name="toParent">The new parent.</param>
        /// <returns></returns>
        ResultProvider Clone(ResultProvider toParent);
    }
}
