using System;
using System.Collections.Generic;
using RENDALOR.Queries.Definitions.DataQuery;
using RENDALOR.Toolbox.Server.Declarations.Data;
using RENDALOR.Toolbox.Server.Declarations.Repositories;

namespace RENDALOR.Toolbox.Server.DAL.Postgree.Repository
{
    /// <summary>
    /// Endpoint paths of table <c>endpointpath</c>, one row per '#'-joined path.
    /// </summary>
    public class EndpointPathRepository : IEndpointPathRepository
    {
        private readonly NPoco.Database _db;

        public EndpointPathRepository(NPoco.Database db)
        {
            _db = db;
        }

        /// <summary>Gives the path the id of its row, adding the row when the path is new.</summary>
        public void Add(EndpointPath entity)
        {
            var path = entity.DelimitedString();
            entity.Id = _db.ExecuteScalar<int?>("select id from endpointpath where path = @0", path) ??
                        _db.ExecuteScalar<int>("insert into endpointpath (path) values (@0) returning id", path);
        }

        public EndpointPath GetByID(int id)
        {
            var path = _db.ExecuteScalar<string>("select path from endpointpath where id = @0", id);
            return path == null ? null : new EndpointPath(path.Split('#'), id);
        }

        public IEnumerable<EndpointPath> GetFullPaths(EndpointPath path) => throw new NotSupportedException();

        public IEnumerable<int> GetSubPathLeafIDs(EndpointPath path) => throw new NotSupportedException();

        public int? Contains(IEnumerable<string> epath) => throw new NotSupportedException();

        public bool SetID(EndpointPath epath) => throw new NotSupportedException();

        public bool GetExistingPath(string endpointPath, out EndpointPath path, char delimiter = '#') => throw new NotSupportedException();

        public bool GetExistingPath(IEnumerable<string> endpointPath, out EndpointPath path) => throw new NotSupportedException();

        public int? GetID(IEnumerable<string> nodes) => throw new NotSupportedException();

        public IReadOnlyList<EndpointPath> GetRoots() => throw new NotSupportedException();

        public IReadOnlyList<IPathTreeNode> GetPredefinedEndpointTree() => throw new NotSupportedException();

        public void Dispose()
        {
        }
    }
}
