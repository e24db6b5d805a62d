namespace RENDALOR.Toolbox.Server.Declarations.Data.DataQueryHelpers
{
    using System.Collections.Generic;

    /// <summary>
    ///     internal conversion method
    /// </summary>
    /// <typeparam name="T">
    /// </typeparam>
    /// <param name="endpointpath">
    /// </param>
    /// <param name="endpoint">
    /// </param>
    /// <param name="dbNames">
    /// </param>
    /// <returns>
    /// </returns>
    public delegate T ToRawObject<out T>(
        IEnumerable<string> endpointpath, 
        EndpointDefinition endpoint, 
        IEnumerable<string> dbNames);
}
