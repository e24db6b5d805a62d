/*
 * Stores and reloads substances through NPoco on a PostgreSQL schema, one `substance` row per
 * substance plus its rows in `substancename`. Writing goes through Insert, which calls itself for
 * every component record. Each component becomes a row whose parentid is its parent's new id, with
 * the proportion columns filled from the record. Reading goes through Fetch, which builds each
 * row's substance with Load. Load calls Fetch again for the rows pointing at it, so a whole
 * composition tree comes back. The family group handed in turns stored unit strings back into unit
 * objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Toolbox.Server.Declarations.Repositories;
using RENDALOR.Toolbox.Server.Declarations.Sources;
using RENDALOR.Toolbox.Server.Declarations.Substance.Input;
using RENDALOR.Toolbox.Server.Declarations.Substance.Quantitative;
using RENDALOR.UoM.Interfaces;
using Toolbox.General.Chemical;
using Toolbox.General.Data;
using Toolbox.General.Substance;
using Toolbox.General.Substance.Connectivity;
using Toolbox.General.Substance.QA;

namespace RENDALOR.Toolbox.Server.DAL.Postgree.Repository
{
    /// <summary>
    /// Substances of table <c>substance</c> with their names (<c>substancename</c>); the components of a composition are
    /// substance rows of their own pointing at their parent, with their proportion in it.
    /// </summary>
    public class SubstanceRepository : ISubstanceRepository
    {
        /// <summary>
        /// Column list for every select in Fetch. NPoco maps columns to SubstanceRow properties by
        /// name, so the order does not matter. parentid is not read back, because a component is
        /// only ever loaded by a query on its parent's id.
        /// </summary>
        private const string Columns = "id, sourceid, componentkind, realminqualifier, realmin, realmaxqualifier, realmax, typicalqualifier, typical, " +
                                       "unitreal, unittypical, cas, importsmiles, smiles, smiles2d, substancetype";

        private readonly NPoco.Database _db;
        private readonly IFamilyGroup _familyGroup;

        public SubstanceRepository(NPoco.Database db, IFamilyGroup familyGroup)
        {
            _db = db;
            _familyGroup = familyGroup;
        }

        public void Add(InventorySubstance2 entity) => AddSubstance(entity);

        /// <summary>Writes the substance, its names and its components; gives it (and them) the new ids.</summary>
        public void AddSubstance(InventorySubstance2 substance2) => Insert(substance2, null, null, null);

        /// <summary>
        /// Loads the row with its names and its whole composition tree, or gives null for an
        /// unknown id. The filter has no parentid condition, so a component's own id finds it too.
        /// </summary>
        public InventorySubstance2 GetByID(int id) => Fetch("where id = @0", id).SingleOrDefault()?.Substance;

        /// <summary>The substances (not components) of the given sources, or of all sources when none is given.</summary>
        public IEnumerable<InventorySubstance2> GetAll(ISourceRepositoryReadOnly srepo, params ISubstanceSource[] source)
        {
            // With no sources, every top-level row is returned. A source is attached only when a
            // source repository is passed and the row has a sourceid. Otherwise Source stays
            // unset, as when callers pass null.
            if (source == null || source.Length == 0)
            {
                var all = Fetch("where parentid is null order by id");
                foreach (var substance in all.Where(x => srepo != null && x.SourceId != null))
                    substance.Substance.Source = srepo.GetByID(substance.SourceId.Value);
                return all.Select(x => x.Substance).ToList();
            }
            // The id list is bound to @0 for the in clause, so every given source must have an Id
            // or Value throws.
            var substances = Fetch("where parentid is null and sourceid in (@0) order by id", source.Select(x => x.Id.Value).ToList());
            foreach (var substance in substances)
                substance.Substance.Source = source.First(x => x.Id == substance.SourceId);
            return substances.Select(x => x.Substance).ToList();
        }

        /// <summary>
        /// Owns nothing, so the database given to the constructor is left open.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Writes one substance row, then its names, then its component rows, depth first. For a
        /// mixture with two constituents and one impurity this writes the mixture row first. It
        /// then writes three rows whose parentid is the mixture's new id.
        /// </summary>
        private void Insert(InventorySubstance2 substance, int? parentId, ComponentType? kind,
            CompositionRecord<AbstractSubstance<InputSmiles, IUnitInfo>, IUnitInfo> record)
        {
            // Only a top-level substance carries its source. Components get a null sourceid and
            // are reached through parentid instead.
            var sourceId = parentId == null ? substance.Source?.Id : null;
            // At the top level, record and kind are null, so every proportion column is null. The
            // returned id is set on the substance before the names and components are written,
            // because both need it.
            substance.Id = _db.ExecuteScalar<int>("insert into substance (sourceid, parentid, componentkind, realminqualifier, realmin, realmaxqualifier, realmax, " +
                                                  "typicalqualifier, typical, unitreal, unittypical, cas, importsmiles, smiles, smiles2d, substancetype) " +
                                                  "values (@0, @1, @2, @3, @4, @5, @6, @7, @8, @9, @10, @11, @12, @13, @14, @15) returning id",
                sourceId, parentId, (int?)kind, (int?)record?.ProportionRealMinQualifier, record?.ProportionRealMin, (int?)record?.ProportionRealMaxQualifier,
                record?.ProportionRealMax, (int?)record?.ProportionTypicalQualifier, record?.ProportionTypical, record?.UnitReal?.FullString,
                record?.UnitTypical?.FullString, (int)substance.Cas, substance.OriginSmiles, substance.Smiles?.Value, substance.TwoDSmiles?.Value,
                (int)substance.SubstanceType);
            // A null Names list writes no name rows.
            foreach (var name in substance.Names ?? Enumerable.Empty<ChemicalName>())
                _db.Execute("insert into substancename (substanceid, name, nametype) values (@0, @1, @2)", substance.Id, name.Name, (int)name.NameType);
            if (substance.Composition == null)
                return;
            // One component kind can hold several records, and every record becomes a row of its
            // own with that kind as componentkind.
            foreach (var component in substance.Composition.Components)
            foreach (var componentRecord in component.Value)
                Insert((InventorySubstance2)componentRecord.Component, substance.Id, component.Key, componentRecord);
        }

        /// <summary>
        /// Builds each row's substance at once, so callers get both the raw columns (source id,
        /// proportions, kind) and the finished object.
        /// </summary>
        private List<SubstanceRow> Fetch(string where, params object[] args)
        {
            var rows = _db.Fetch<SubstanceRow>("select " + Columns + " from substance " + where, args);
            foreach (var row in rows)
                row.Substance = Load(row);
            return rows;
        }

        private InventorySubstance2 Load(SubstanceRow row)
        {
            // Both SMILES objects are built from the same stored import string, and a null stored
            // SMILES becomes an empty one.
            var substance = new InventorySubstance2(row.Cas, new InputSmiles(row.ImportSmiles, row.Smiles ?? string.Empty),
                new InputSmiles(row.ImportSmiles, row.Smiles2D ?? string.Empty), (SubstanceType)row.SubstanceType)
            {
                Id = row.Id,
                OriginSmiles = row.ImportSmiles,
                InputChemicalNames = _db.Fetch<NameRow>("select name, nametype from substancename where substanceid = @0", row.Id)
                    .Select(x => new ChemicalName(x.Name, (NameType)x.NameType)).ToList()
            };
            // The same Fetch loads the components, so each brings its own names and composition.
            // Ordering by id returns them in the order Insert wrote them.
            var components = Fetch("where parentid = @0 order by id", row.Id);
            if (components.Count > 0)
            {
                substance.Composition = new Composition<AbstractSubstance<InputSmiles, IUnitInfo>, IUnitInfo>();
                foreach (var component in components)
                    substance.Composition.AddComponent((ComponentType)component.ComponentKind.Value,
                        new CompositionRecord<AbstractSubstance<InputSmiles, IUnitInfo>, IUnitInfo>(component.Substance,
                            (DataQualifier)component.RealMinQualifier.Value, component.RealMin, (DataQualifier)component.RealMaxQualifier.Value,
                            component.RealMax, (DataQualifier)component.TypicalQualifier.Value, component.Typical, Unit(component.UnitTypical),
                            Unit(component.UnitReal)));
            }
            return substance;
        }

        /// <summary>
        /// A null stored unit stays null. Otherwise the family group resolves the FullString
        /// written by Insert.
        /// </summary>
        private IUnitInfo Unit(string fullString) => fullString == null ? null : _familyGroup.Unit(fullString);

        /// <summary>
        /// One `substance` row as NPoco fills it. The kind and proportion columns are null for
        /// top-level substances.
        /// </summary>
        private class SubstanceRow
        {
            public int Id { get; set; }
            public int? SourceId { get; set; }
            public int? ComponentKind { get; set; }
            public int? RealMinQualifier { get; set; }
            public float? RealMin { get; set; }
            public int? RealMaxQualifier { get; set; }
            public float? RealMax { get; set; }
            public int? TypicalQualifier { get; set; }
            public float? Typical { get; set; }
            public string UnitReal { get; set; }
            public string UnitTypical { get; set; }
            public int Cas { get; set; }
            public string ImportSmiles { get; set; }
            public string Smiles { get; set; }
            public string Smiles2D { get; set; }
            public int SubstanceType { get; set; }

            /// <summary>
            /// Not a column: it holds the substance Fetch builds from the row.
            /// </summary>
            [NPoco.Ignore]
            public InventorySubstance2 Substance { get; set; }
        }

        private class NameRow
        {
            public string Name { get; set; }
            public int NameType { get; set; }
        }
    }
}
