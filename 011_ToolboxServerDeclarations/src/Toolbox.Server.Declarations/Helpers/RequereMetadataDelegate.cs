namespace RENDALOR.Toolbox.Server.Declarations.Helpers
{
    using System.Collections.Generic;

    using global::Toolbox.General.EndpointTree;

    /// <summary>
    /// collection of required metadata methods
    /// </summary>
    /// <param name="path">
    /// rigid path
    /// </param>
    /// <returns>
    /// Collection of required metadata types (lower-case key words from meatdata)
    /// </returns>
    public delegate IReadOnlyList<string> RequereMetadataDelegate(IRigidPath path);
}
