/*
 * Pairs one endpoint path with the per-endpoint entry counts stored under it. Both values are set
 * once in the constructor, and the collection is kept as given.
 */
using System.Collections.Generic;
using RENDALOR.Toolbox.Server.Declarations.Data;

namespace RENDALOR.Toolbox.Server.Declarations.Sources
{
    public class DatabaseDataPath
    {

        public EndpointPath Path { get; private set; }

        public IReadOnlyCollection<EndpointData> EndpointData { get; private set; }

        public DatabaseDataPath(EndpointPath path, IReadOnlyCollection<EndpointData> collection)
        {
            this.Path = path;
            this.EndpointData = collection;
        }
    }
}
