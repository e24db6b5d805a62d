/*
 * Offers the application's connection strings, other than the destination's, as source databases,
 * lists the user sources of one of them, and copies chosen sources into the destination reached
 * through the injected container. Firebird databases are read as Toolbox 3 through a Tb3Reader
 * over an NPoco connection. Npgsql ones are read as Toolbox 4 through a StructureMap container
 * bootstrapped on that connection string's name. Copy builds one reader for all chosen sources,
 * and each source goes through its own unit of work and importer while TransferStatus reports
 * progress.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using FirebirdSql.Data.FirebirdClient;
using RENDALOR.Toolbox.Server.Declarations.Repositories;
using RENDALOR.Toolbox.Server.Declarations.Sources;
using StructureMap;
using Toolbox.DatabaseCopy4.Data;
using Toolbox.General.Substance.QA;
using Toolbox.Server.SubstanceImport;
using Toolbox3x.DAL;

namespace Toolbox.DatabaseCopy4.Tools
{
    /// <summary>
    /// What the copier's window does: the databases of the application's configuration, the user sources of one of them,
    /// and the copy of chosen sources into the destination database of the given container.
    /// </summary>
    public class DatabaseCopier
    {
        private readonly IContainer _destination;

        public DatabaseCopier(IContainer destination)
        {
            _destination = destination;
        }

        /// <summary>Raised as substances go through and at the end of each source.</summary>
        public event EventHandler<TransferStatusEventArgs> TransferStatus;

        /// <summary>One database per connection string other than the destination; Toolbox 3.x databases are Firebird, Toolbox 4 ones Npgsql.</summary>
        public IList<AvailableDBs> GetAvailableDBs()
        {
            var destination = ConfigurationManager.AppSettings["destinationDBConnStringName"];
            // Firebird providers are matched by substring but Npgsql only exactly, and all other
            // providers are skipped. For example, "FirebirdSql.Data.FirebirdClient" gives a
            // version 3 entry. Without the app setting, destination is null and no name is
            // excluded.
            return ConfigurationManager.ConnectionStrings.Cast<ConnectionStringSettings>()
                .Where(x => x.Name != destination && (x.ProviderName.Contains("Firebird") || x.ProviderName == "Npgsql"))
                .Select(x => x.ProviderName.Contains("Firebird")
                    ? new AvailableDBs { IsFirebirdDB = true, ToolboxVersion = "3", DatabaseName = x.Name }
                    : new AvailableDBs { ToolboxVersion = "4", DatabaseName = x.Name })
                .ToList();
        }

        /// <summary>The user sources of the database.</summary>
        public IList<TbSourceModel> GetSources(AvailableDBs db)
        {
            // The Firebird reader is disposed as soon as the sources are listed; Copy opens its
            // own.
            if (db.IsFirebirdDB)
            {
                using (var reader = OpenToolbox3(db))
                    return reader.GetUserSources().Select(x => new TbSourceModel { ID = x.ID, Name = x.Name, IsDatabase = x.IsDatabase }).ToList();
            }
            using (var sources = Toolbox4Container(db).GetInstance<ISourceRepository>())
                return sources.GetAll().Where(x => x is Database || x is Inventory)
                    .Select(x => new TbSourceModel { ID = x.Id.Value, Name = x.Name, IsDatabase = x is Database }).ToList();
        }

        /// <summary>Copies the sources of the database into the destination, each as a new source of the same kind.</summary>
        public void Copy(AvailableDBs db, IEnumerable<TbSourceModel> sources)
        {
            // Opened once and shared by every source. The finally disposes it even when a source
            // fails, and by then earlier sources have already gone through their own Save.
            var toolbox3 = db.IsFirebirdDB ? OpenToolbox3(db) : null;
            try
            {
                // For Toolbox 3 the destination container builds the reader, given the open
                // Tb3Reader as an explicit argument.
                ISubstanceReader reader = toolbox3 != null
                    ? _destination.With(toolbox3).GetInstance<Tb3SubstanceReader>()
                    : new Tb4SubstanceReader(Toolbox4Container(db), _destination);
                foreach (var source in sources)
                {
                    Copy(reader, source);
                }
            }
            finally
            {
                toolbox3?.Dispose();
            }
        }

        private void Copy(ISubstanceReader reader, TbSourceModel source)
        {
            // The new source keeps the old name and kind, with no QA flag.
            Source destinationSource = source.IsDatabase
                ? new Database(source.Name, SubstanceSourceQaFlag.None)
                : new Inventory(source.Name, SubstanceSourceQaFlag.None);
            var count = 0;
            using (var unitOfWork = _destination.GetInstance<IImportUnitOfWork>())
            {
                // Started before the source is added, so the source and its substances go through
                // the same unit of work and one Save.
                unitOfWork.Start();
                unitOfWork.Add(destinationSource);
                // The factory always returns this one source, so every imported substance is put
                // under it.
                var importer = new SubstanceImporter(() => destinationSource, unitOfWork);
                foreach (var substance in reader.GetSubstances(source))
                {
                    importer.AddSubstance(substance, false);
                    // Counted before the status is raised, so the first status reports 1.
                    count++;
                    OnTransferStatus(source, count, string.IsNullOrEmpty(substance.Problem)
                        ? substance.ChemicalName
                        : substance.ChemicalName + ": " + substance.Problem);
                }
                // Flushed before Save, so whatever the importer still holds is written in this
                // unit of work.
                importer.FlushQueue(true);
                unitOfWork.Save();
                OnTransferStatus(source, count, "Done; left out without CAS and structure: " +
                    (importer.UndefinedSubstances.Count == 0 ? "none" : string.Join(", ", importer.UndefinedSubstances.Select(x => x.ChemicalName))));
            }
        }

        private void OnTransferStatus(TbSourceModel source, int count, string status)
        {
            TransferStatus?.Invoke(this, new TransferStatusEventArgs { Source = source.Name, CounterSubstance = count, StatusInfo = status });
        }

        private static Tb3Reader OpenToolbox3(AvailableDBs db)
        {
            // DatabaseName is the connection-string name from GetAvailableDBs, so it looks the
            // string up again.
            return new Tb3Reader(new NPoco.Database(ConfigurationManager.ConnectionStrings[db.DatabaseName].ConnectionString,
                NPoco.DatabaseType.Firebird, FirebirdClientFactory.Instance));
        }

        /// <summary>A container over a Toolbox 4 database, configured as the destination's is.</summary>
        private static IContainer Toolbox4Container(AvailableDBs db)
        {
            var container = new Container();
            StructureMapBootstrap.LoadContainer(container, db.DatabaseName);
            return container;
        }
    }
}
