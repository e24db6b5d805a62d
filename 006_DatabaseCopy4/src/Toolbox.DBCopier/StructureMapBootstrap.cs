/*
 * Registers services in a StructureMap container in a fixed order and then uses it to load custom
 * families. The order is a PostgreSQL Database built from a named connection string, custom
 * registrations, several registries, and then the data repositories. The resolves at the end
 * depend on all earlier registrations, so they must stay last.
 */
using RENDALOR.Toolbox.Server.DAL.Postgree.Repository;
using RENDALOR.Toolbox.Server.Declarations.Repositories;
using RENDALOR.Toolbox.Server.Domain.DataRepository;
using RENDALOR.Toolbox.Server.Domain.Persistance;
using RENDALOR.Toolbox.Server.Domain.RegistryDSL;
using RENDALOR.Toolbox.ServiceImplement.RegistryDSL;
using RENDALOR.Toolbox.ServiceImplement;
using RENDALOR.ToolboxServer.UOM;
using NPoco;
using StructureMap;
using System.Linq.Expressions;
using Toolbox.General;
using RENDALOR.Toolbox.Server.DAL.Postgree.IOCRegistry;
using System.Configuration;
using RENDALOR.Toolbox.Server.DAL.Postgree.Initialization;
using Toolbox.General.System;

namespace Toolbox.DatabaseCopy4
{
    public class StructureMapBootstrap
    {
        public static void LoadContainer(IContainer container, string connectionStringName)
        {

            #region pass in the proper connection string

            // The connection string is looked up inside the lambda, so an unknown name fails only
            // when a Database is first built, not while configuring.
            container.Configure(x => x.For<Database>().Use(() => new Database(ConfigurationManager.ConnectionStrings[connectionStringName].ConnectionString, DatabaseType.PostgreSQL, Npgsql.NpgsqlFactory.Instance)));

            #endregion

            #region registry_custom

            container.Configure(x =>
            {
                x.For<ICustomFamilyRepository>().DecorateAllWith<CustomFamilyCache>().Singleton();

                x.For<IToolboxSmilesIntepreter>().Use<RENDALOR.Toolbox.ServiceImplement.ToolboxSmilesIntepreter>();
            });

            #endregion

            #region REGISTRY

            container.Configure(x => x.AddRegistry(new DatabaseRegistry()));
            container.Configure(x => x.AddRegistry(new TolboxDataProviderRegistry()));

            container.Configure(x => x.AddRegistry(new StructureUnifierRegistry()));
            container.Configure(x => x.AddRegistry(new EndpointPathCacheRegistry()));
            container.Configure(x => x.AddRegistry(new UnitsDefaultsRegistry()));
            container.Configure(x => x.AddRegistry(new SmapRegistryDSL()));

            #endregion

            #region repositories
            // DataRepository's StereoMode constructor argument is fixed to Original, the same mode
            // passed to RegisterRepositories below.
            container.Configure(x => x.For<IDataRepository>().
                Use<DataRepository>().
                Ctor<StereoMode>().Is(StereoMode.Original));

            var repositoryRegistrator = new RepositoryRegistrator();
            repositoryRegistrator.RegisterNamedRepositories(container);
            repositoryRegistrator.RegisterRepositories(container, StereoMode.Original);

            Initialiazer.InitDapperTypeMapping(container);

            container.Configure(x =>
            {
                x.For<ICustomFamilyRepository>().DecorateAllWith<CustomFamilyCache>().Singleton();
            });

            var _unitFactory = container.GetInstance<IToolboxSmilesIntepreter>();
            //On startup Add the customer families
            var familyGroup = container.GetInstance<RENDALOR.UoM.Interfaces.IFamilyGroup>();
            // Every custom family from the repository, resolved through the CustomFamilyCache
            // decorator, is added to the family group; any exception here reaches App.OnStartup,
            // which keeps its message in Error.
            familyGroup.AddCustomFamilies(container.GetInstance<ICustomFamilyRepository>().GetAll());

            #endregion
        }
    }
}
