using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Queries.Definitions.DataQuery;
using RENDALOR.Toolbox.Server.Declarations.Data;
using RENDALOR.Toolbox.Server.Declarations.Repositories;

namespace RENDALOR.Toolbox.Server.DAL.Postgree.Repository
{
    /// <summary>
    /// Endpoint paths of table <c>endpointpath</c>, one row per '#'-joined path. Nodes compare ignoring case, as
    /// <see cref="Toolbox.General.EndpointTree.RigidPath"/> does.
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
            // Looks up ignoring case and takes the lowest id among case variants; only a path with
            // no stored variant is inserted, in the casing given.
            entity.Id = _db.ExecuteScalar<int?>("select min(id) from endpointpath where lower(path) = @0", path.ToLowerInvariant()) ??
                        _db.ExecuteScalar<int>("insert into endpointpath (path) values (@0) returning id", path);
        }

        public EndpointPath GetByID(int id)
        {
            var path = _db.ExecuteScalar<string>("select path from endpointpath where id = @0", id);
            // An unknown id gives null.
            return path == null ? null : new EndpointPath(path.Split('#'), id);
        }

        /// <summary>The stored paths at the path or below it, with their ids.</summary>
        public IEnumerable<EndpointPath> GetFullPaths(EndpointPath path)
        {
            var key = path.DelimitedString().ToLowerInvariant();
            // Matches the path itself and every path below it; the appended '#' keeps "a#b" from
            // matching "a#bc".
            return Fetch("where lower(path) = @0 or starts_with(lower(path), @1) order by id", key, key + "#");
        }

        public IEnumerable<int> GetSubPathLeafIDs(EndpointPath path) => throw new NotSupportedException();

        public int? Contains(IEnumerable<string> epath) => throw new NotSupportedException();

        /// <summary>Gives the path the id of its stored row (none when it is not stored); true when it has one.</summary>
        public bool SetID(EndpointPath epath)
        {
            // A null path gives false without a query.
            if (epath == null)
                return false;
            // The Id is reset to null when the path is not stored.
            epath.Id = _db.ExecuteScalar<int?>("select min(id) from endpointpath where lower(path) = @0", epath.DelimitedString().ToLowerInvariant());
            return epath.Id != null;
        }

        /// <summary>
        /// The string is split on the delimiter into nodes.
        /// </summary>
        public bool GetExistingPath(string endpointPath, out EndpointPath path, char delimiter = '#') =>
            GetExistingPath(new EndpointPath(endpointPath, delimiter), out path);

        /// <summary>
        /// True when the nodes are a stored path or lead to one (a node of the endpoint tree); the path then carries the id
        /// of its row, none for an inner node. Null when the path is not in the tree.
        /// </summary>
        public bool GetExistingPath(IEnumerable<string> endpointPath, out EndpointPath path)
        {
            var nodes = endpointPath.ToList();
            path = new EndpointPath(nodes, null);
            var key = path.DelimitedString().ToLowerInvariant();
            // True for a stored path, or for an inner node with stored paths below it; the path
            // then keeps a null Id.
            if (SetID(path) || _db.ExecuteScalar<bool>("select exists (select 1 from endpointpath where starts_with(lower(path), @0))", key + "#"))
                return true;
            path = null;
            return false;
        }

        public int? GetID(IEnumerable<string> nodes) => throw new NotSupportedException();

        /// <summary>The stored paths, each the rigid root of the data (and their metadata) on it.</summary>
        public IReadOnlyList<EndpointPath> GetRoots() => Fetch("order by id");

        public IReadOnlyList<IPathTreeNode> GetPredefinedEndpointTree() => throw new NotSupportedException();

        /// <summary>
        /// The database comes from the constructor and is not disposed here.
        /// </summary>
        public void Dispose()
        {
        }

        private List<EndpointPath> Fetch(string where, params object[] args)
        {
            // Stored paths are split on '#', so nodes must not contain '#'.
            return _db.Fetch<PathRow>("select id, path from endpointpath " + where, args).Select(x => new EndpointPath(x.Path.Split('#'), x.Id)).ToList();
        }

        private class PathRow
        {
            public int Id { get; set; }
            public string Path { get; set; }
        }
    }
}
