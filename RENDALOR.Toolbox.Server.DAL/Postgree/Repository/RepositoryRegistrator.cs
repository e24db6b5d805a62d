using RENDALOR.Toolbox.Server.Declarations.Repositories;
using StructureMap;

namespace RENDALOR.Toolbox.Server.DAL.Postgree.Repository
{
    /// <summary>
    /// Registers the PostgreSQL repositories; each resolution gets a repository over the container's NPoco database.
    /// </summary>
    public class RepositoryRegistrator : IRepositoriRegistrator
    {
        public void RegisterRepositories(IContainer container, global::Toolbox.General.StereoMode mode)
        {
            container.Configure(x =>
            {
                x.For<ISourceRepository>().Use<SourceRepository>();
                x.For<ISubstanceRepository>().Use<SubstanceRepository>();
                x.For<IEndpointPathRepository>().Use<EndpointPathRepository>();
                x.For<ICustomFamilyRepository>().Use<CustomFamilyRepository>();
                x.For<IImportUnitOfWork>().Use<ImportUnitOfWork>();
            });
        }

        /// <summary>The PostgreSQL database has no repositories registered by name.</summary>
        public void RegisterNamedRepositories(IContainer container)
        {
        }
    }
}
