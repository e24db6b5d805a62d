namespace RENDALOR.Toolbox.Server.Declarations.Helpers
{
    using System.Collections.Generic;

    using global::Toolbox.General.EndpointTree;
    using global::Toolbox.General.Metadata;

    /// <summary>
    /// mandatory metadata method
    /// </summary>
    /// <param name="path">
    /// rigid path
    /// </param>
    /// <returns>
    /// Collection of mandatory metadata
    /// </returns>
    public delegate IEnumerable<IDescription> MandatoryMetadataDelegate(IRigidPath path);
}
