/*
 * Stores custom unit families by turning each family's scale declaration into one flat row and
 * back. ToRow maps a ratio scale to its base unit and a qualitative scale, ordinal or nominal, to
 * a JSON list of labels. ToDeclaration rebuilds the declaration from the Kind column before the
 * serializator turns it into a family. Writes are single upserts keyed on identity, and reads
 * fetch every row ordered by name. Group queries, bulk update and removal throw
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using RENDALOR.Toolbox.Server.Declarations.Repositories;
using RENDALOR.UoM.Interfaces;
using RENDALOR.UoM.Interfaces.ScaleDeclarations;

namespace RENDALOR.Toolbox.Server.DAL.Postgree.Repository
{
    /// <summary>
    /// Custom unit families (scales) of table <c>customfamily</c>, kept as their scale declarations.
    /// </summary>
    public class CustomFamilyRepository : ICustomFamilyRepository
    {
        private readonly NPoco.Database _db;
        private readonly ICustomFamilySerializator _serializator;

        public CustomFamilyRepository(NPoco.Database db, ICustomFamilySerializator serializator)
        {
            _db = db;
            _serializator = serializator;
        }

        /// <summary>Adds the family unless one of its identity is stored; true when added.</summary>
        public bool Add(ICustomFamily family)
        {
            // Both write methods build the row first, so an unsupported declaration type throws
            // before the database is touched.
            var row = ToRow(family.GetDeclaration());
            // Execute returns the affected row count: 1 when inserted, 0 when the identity
            // conflict skipped it, so the comparison reports whether the family was new.
            return _db.Execute("insert into customfamily (identity, kind, name, familygroup, baseunit, labels) values (@0, @1, @2, @3, @4, @5) " +
                               "on conflict (identity) do nothing",
                       row.Identity, row.Kind, row.Name, row.FamilyGroup, row.BaseUnit, row.Labels) == 1;
        }

        /// <summary>Adds the family or overwrites the stored one of its identity; true when something changed.</summary>
        public bool AddOrUpdate(ICustomFamily family)
        {
            var row = ToRow(family.GetDeclaration());
            // In PostgreSQL an upsert that takes the update branch also reports one affected row,
            // the same as an insert, so both branches return true.
            return _db.Execute("insert into customfamily (identity, kind, name, familygroup, baseunit, labels) values (@0, @1, @2, @3, @4, @5) " +
                               "on conflict (identity) do update set kind = excluded.kind, name = excluded.name, familygroup = excluded.familygroup, " +
                               "baseunit = excluded.baseunit, labels = excluded.labels",
                       row.Identity, row.Kind, row.Name, row.FamilyGroup, row.BaseUnit, row.Labels) == 1;
        }

        public ICollection<ICustomFamily> GetAll()
        {
            // Each row becomes a declaration and then a family through the serializator; an empty
            // table gives an empty list.
            return _db.Fetch<FamilyRow>("select identity, kind, name, familygroup, baseunit, labels from customfamily order by name")
                .Select(x => _serializator.FromScaleDeclaration(ToDeclaration(x))).ToList();
        }

        public ICollection<IUnitFamily> GetFamiliesWithData(IFamilyGroup familyGroup) => throw new NotSupportedException();

        public void Update(ICollection<ICustomFamily> family) => throw new NotSupportedException();

        public bool Remove(Guid familyId) => throw new NotSupportedException();

        public void Dispose()
        {
        }

        private static FamilyRow ToRow(ScaleDeclaration declaration)
        {
            var row = new FamilyRow { Identity = declaration.Identity, Name = declaration.Name, FamilyGroup = declaration.FamilyGroup };
            // Ratio is matched first; any declaration that is neither ratio nor qualitative throws
            // with its type name.
            switch (declaration)
            {
                case RatioScaleDeclaration ratio:
                    row.Kind = "Ratio";
                    row.BaseUnit = ratio.BaseUnit;
                    break;
                case QualitativeScaleDeclaration qualitative:
                    // Ordinal is tested as a subtype of qualitative; every other qualitative
                    // declaration is written as Nominal.
                    row.Kind = qualitative is OrdinalScaleDeclaration ? "Ordinal" : "Nominal";
                    // Labels are stored as JSON array text; ratio rows leave Labels null and
                    // qualitative rows leave BaseUnit null.
                    row.Labels = JsonConvert.SerializeObject(qualitative.Labels);
                    break;
                default:
                    throw new NotSupportedException(declaration.GetType().Name);
            }
            return row;
        }

        private static ScaleDeclaration ToDeclaration(FamilyRow row)
        {
            ScaleDeclaration declaration;
            // Any Kind other than Ratio is read as qualitative, so its Labels column is parsed as
            // JSON; Ordinal gives an ordinal declaration and every other value a nominal one.
            if (row.Kind == "Ratio")
                declaration = new RatioScaleDeclaration { BaseUnit = row.BaseUnit };
            else
            {
                var labels = JsonConvert.DeserializeObject<List<string>>(row.Labels);
                declaration = row.Kind == "Ordinal"
                    ? new OrdinalScaleDeclaration { Labels = labels }
                    : (ScaleDeclaration)new NominalScaleDeclaration { Labels = labels };
            }
            // The shared fields are set after the kind-specific object is built, mirroring ToRow.
            declaration.Identity = row.Identity;
            declaration.Name = row.Name;
            declaration.FamilyGroup = row.FamilyGroup;
            return declaration;
        }

        /// <summary>
        /// The flat row NPoco fills from the select columns; Kind holds Ratio, Ordinal or Nominal
        /// as ToRow writes it.
        /// </summary>
        private class FamilyRow
        {
            public Guid Identity { get; set; }
            public string Kind { get; set; }
            public string Name { get; set; }
            public string FamilyGroup { get; set; }
            public string BaseUnit { get; set; }
            public string Labels { get; set; }
        }
    }
}
