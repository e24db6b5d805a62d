/*
 * Groups a source, endpoint path, data and substance repository over one NPoco database so that
 * they share its connection and transaction. Start opens the transaction and sets the started
 * flag, and Save completes it and clears the flag. Dispose aborts only while the flag is set, then
 * disposes the database. Adding a substance writes its source first when that has no id, then the
 * substance, then each data point after its endpoint path.
 */
using RENDALOR.Toolbox.Server.Declarations.Data;
using RENDALOR.Toolbox.Server.Declarations.Repositories;
using RENDALOR.Toolbox.Server.Declarations.Sources;
using RENDALOR.Toolbox.Server.Declarations.Substance.Quantitative;
using RENDALOR.UoM.Interfaces;
using Toolbox.General;

namespace RENDALOR.Toolbox.Server.DAL.Postgree.Repository
{
    /// <summary>
    /// Writes imported sources and substances with their data points through one connection, in one transaction
    /// from <see cref="Start"/> to <see cref="Save"/>; disposing before <see cref="Save"/> rolls back.
    /// </summary>
    public class ImportUnitOfWork : IImportUnitOfWork
    {
        private readonly NPoco.Database _db;
        private bool _started;

        public ImportUnitOfWork(NPoco.Database db, IFamilyGroup familyGroup)
        {
            _db = db;
            // The repositories are constructed here on this database instead of being resolved
            // from the container, so they all write inside its transaction; the data repository
            // uses the original stereo mode.
            Source = new SourceRepository(db);
            EndpointPath = new EndpointPathRepository(db);
            Data = new Domain.DataRepository.DataRepository(db, familyGroup, StereoMode.Original);
            Substance = new SubstanceRepository(db, familyGroup);
        }

        public ISourceRepository Source { get; }

        public IEndpointPathRepository EndpointPath { get; }

        public IDataRepository Data { get; }

        public ISubstanceRepository Substance { get; }

        public void Start()
        {
            _db.BeginTransaction();
            _started = true;
        }

        public void Save()
        {
            _db.CompleteTransaction();
            _started = false;
        }

        public void Add(Source source) => Source.Add(source);

        /// <summary>Writes the substance (registering its source when new to the database) and its data points.</summary>
        public void Add(InventorySubstance2 substance)
        {
            // A source without an id goes through SourceRepository.Add, which reuses the id of a
            // stored source of the same name or inserts a new row.
            if (substance.Source is Source source && source.Id == null)
                Add(source);
            Substance.Add(substance);
            foreach (var dataPoint in substance.DataPoints)
            {
                // The substance id exists only after Substance.Add, so the data points are linked
                // after it.
                dataPoint.SubstanceId = substance.Id;
                AddDataPoint(dataPoint);
            }
        }

        public void AddDataPoint(DataPoint dataPoint)
        {
            // The path goes to the plain endpoint path repository built in the constructor, not to
            // the container's cached one.
            EndpointPath.Add(dataPoint.EndpointPath);
            Data.Add(dataPoint);
        }

        public void Dispose()
        {
            // After Save, or without Start, there is nothing to abort and only the database is
            // disposed.
            if (_started)
                _db.AbortTransaction();
            _db.Dispose();
        }
    }
}
