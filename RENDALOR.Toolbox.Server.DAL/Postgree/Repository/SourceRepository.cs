/*
 * Reads and writes sources as rows of table source, storing the source's type as a kind string,
 * its QA flag as an int and its version as text. Add reuses a stored source of the same name by
 * copying its id, and inserts otherwise; the Register and RegisteredSource overloads all go
 * through it. Reads share one select of fixed columns with a caller-given clause and map each row
 * back to a Database, Inventory or TrainingSet. Delete, Update and so Remove throw
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Toolbox.Server.Declarations.Repositories;
using RENDALOR.Toolbox.Server.Declarations.Sources;
using Toolbox.General.Substance.QA;

namespace RENDALOR.Toolbox.Server.DAL.Postgree.Repository
{
    /// <summary>
    /// Sources (databases, inventories, training sets) of table <c>source</c>.
    /// </summary>
    public class SourceRepository : ISourceRepository, ISourceRepositoryReadOnly
    {
        /// <summary>
        /// The order matches the SourceRow properties read by ToSource; the insert lists the same
        /// columns except id.
        /// </summary>
        private const string Columns = "id, name, kind, qaflag, description, donator, disclaimer, authors, url, version, adopted";

        private readonly NPoco.Database _db;

        public SourceRepository(NPoco.Database db)
        {
            _db = db;
        }

        public void Add(Source entity)
        {
            // Sources are unique by name here: adding a name that is already stored only copies
            // the stored id onto the entity, and the stored row keeps its other fields.
            var existing = FindByName(entity.Name);
            if (existing != null)
            {
                entity.Id = existing.Id;
                return;
            }
            // The returning clause gives the generated id in the same statement; Version is stored
            // as its text, or null.
            entity.Id = _db.ExecuteScalar<int>("insert into source (name, kind, qaflag, description, donator, disclaimer, authors, url, version, adopted) " +
                                               "values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9) returning id",
                entity.Name, Kind(entity), (int)entity.QAFlag, entity.Description, entity.Donator, entity.Disclaimer, entity.Authors,
                entity.Url, entity.Version?.ToString(), entity.Adopted);
        }

        public void Register(Inventory source) => Add(source);

        public void Register(Declarations.Sources.Database source) => Add(source);

        public void Register(TrainingSet source) => Add(source);

        /// <summary>
        /// SingleOrDefault gives null when no row matches and throws when more than one row
        /// matches.
        /// </summary>
        public Source GetByID(int id) => Fetch("where id = @0", id).SingleOrDefault();

        public Source FindByName(string name) => Fetch("where name = @0", name).SingleOrDefault();

        public Source GetByName(string name) => FindByName(name);

        public bool Contains(int id) => GetByID(id) != null;

        public void Add(RegisteredSource source) => Add((Source)source);

        public void Remove(RegisteredSource source) => Delete(source);

        public ICollection<Source> GetAll() => Fetch("order by id");

        /// <summary>
        /// Filters the full list in memory by runtime type, keeping the id order.
        /// </summary>
        public ICollection<T> GetAll<T>() where T : RegisteredSource => GetAll().OfType<T>().ToList();

        public void Delete(Source source) => throw new NotSupportedException();

        public void Update(Source source) => throw new NotSupportedException();

        public void Dispose()
        {
        }

        /// <summary>
        /// Any Source subtype other than these three throws, so it cannot be added.
        /// </summary>
        private static string Kind(Source source)
        {
            if (source is Declarations.Sources.Database) return "database";
            if (source is Inventory) return "inventory";
            if (source is TrainingSet) return "trainingset";
            throw new NotSupportedException(source.GetType().Name);
        }

        private List<Source> Fetch(string where, params object[] args)
        {
            return _db.Fetch<SourceRow>("select " + Columns + " from source " + where, args).Select(ToSource).ToList();
        }

        private static Source ToSource(SourceRow row)
        {
            // The stored int is cast back to the flag enum without a range check.
            var qaFlag = (SubstanceSourceQaFlag)row.QaFlag;
            Source source;
            switch (row.Kind)
            {
                case "database": source = new Declarations.Sources.Database(row.Name, qaFlag); break;
                case "inventory": source = new Inventory(row.Name, qaFlag); break;
                // Any kind other than database or inventory is read as a training set, whose QA
                // flag is set after construction.
                default: source = new TrainingSet(row.Name) { QAFlag = qaFlag }; break;
            }
            source.Id = row.Id;
            source.Description = row.Description;
            source.Donator = row.Donator;
            source.Disclaimer = row.Disclaimer;
            source.Authors = row.Authors;
            source.Url = row.Url;
            // Version.Parse reads back the ToString text written by Add, so for example 1.2.0
            // round-trips.
            source.Version = row.Version == null ? null : Version.Parse(row.Version);
            source.Adopted = row.Adopted;
            return source;
        }

        private class SourceRow
        {
            public int Id { get; set; }
            public string Name { get; set; }
            public string Kind { get; set; }
            public int QaFlag { get; set; }
            public string Description { get; set; }
            public string Donator { get; set; }
            public string Disclaimer { get; set; }
            public string Authors { get; set; }
            public string Url { get; set; }
            public string Version { get; set; }
            public string Adopted { get; set; }
        }
    }
}
