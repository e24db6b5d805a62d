using RENDALOR.Toolbox.Server.Declarations.Repositories;
using RENDALOR.Toolbox.Server.Domain.Persistance;
using StructureMap;

namespace RENDALOR.Toolbox.Server.Domain.RegistryDSL
{
    /// <summary>
    /// One endpoint path repository for the container, remembering the ids of the paths it has seen.
    /// </summary>
    public class EndpointPathCacheRegistry : Registry
    {
        public EndpointPathCacheRegistry()
        {
            For<IEndpointPathRepository>().DecorateAllWith<EndpointPathCache>().Singleton();
        }
    }
}
