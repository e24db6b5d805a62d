using RENDALOR.Toolbox.Server.Declarations.Repositories;
using StructureMap;

namespace RENDALOR.Toolbox.Server.DAL.Postgree.Repository
{
    /// <summary>
    /// Registers the PostgreSQL repositories over the container's NPoco database: a new one for each resolution, except the
    /// endpoint path and custom family repositories, which the start-up decorates with caches that live as long as the container.
    /// </summary>
    public class RepositoryRegistrator : IRepositoriRegistrator
    {
        public void RegisterRepositories(IContainer container, global::Toolbox.General.StereoMode mode)
        {
            container.Configure(x =>
            {
                x.For<ISourceRepository>().Use<SourceRepository>();
                x.For<ISourceRepositoryReadOnly>().Use<SourceRepository>();
                x.For<ISubstanceRepository>().Use<SubstanceRepository>();
                x.For<IEndpointPathRepository>().Use<EndpointPathRepository>().Singleton();
                x.For<ICustomFamilyRepository>().Use<CustomFamilyRepository>().Singleton();
                x.For<IImportUnitOfWork>().Use<ImportUnitOfWork>();
            });
        }

        /// <summary>The PostgreSQL database has no repositories registered by name.</summary>
        public void RegisterNamedRepositories(IContainer container)
        {
        }
    }
}
