/*
 * Remembers, per delimited path string, the id that the wrapped repository gave a path on Add, so
 * a later Add of an equal path copies that id instead of writing again. Every other member goes
 * straight to the wrapped repository. The dictionary is the only state and is guarded by a lock
 * that also covers the inner Add, so concurrent adds of one new path reach the inner repository
 * once.
 */
using System.Collections.Generic;
using RENDALOR.Queries.Definitions.DataQuery;
using RENDALOR.Toolbox.Server.Declarations.Data;
using RENDALOR.Toolbox.Server.Declarations.Repositories;

namespace RENDALOR.Toolbox.Server.Domain.Persistance
{
    /// <summary>
    /// Gives a path seen before its id without asking the decorated repository again; everything else is passed on.
    /// </summary>
    public class EndpointPathCache : IEndpointPathRepository
    {
        private readonly IEndpointPathRepository _inner;
        /// <summary>
        /// Keyed by DelimitedString() of the path; the value is whatever Id the inner Add left on
        /// the entity, stored as given.
        /// </summary>
        private readonly Dictionary<string, int?> _ids = new Dictionary<string, int?>();

        public EndpointPathCache(IEndpointPathRepository inner)
        {
            _inner = inner;
        }

        public void Add(EndpointPath entity)
        {
            var path = entity.DelimitedString();
            // The lookup, the inner write and the store share one lock, so two threads adding the
            // same new path cannot both call the inner Add; in exchange, all adds wait on each
            // other.
            lock (_ids)
            {
                if (_ids.TryGetValue(path, out var id))
                {
                    // A hit skips the inner repository entirely; the entity only receives the
                    // cached id.
                    entity.Id = id;
                    return;
                }
                _inner.Add(entity);
                _ids[path] = entity.Id;
            }
        }

        /// <summary>
        /// Reads, lookups and SetID bypass the dictionary and never fill it; only Add does.
        /// </summary>
        public EndpointPath GetByID(int id) => _inner.GetByID(id);

        public IEnumerable<EndpointPath> GetFullPaths(EndpointPath path) => _inner.GetFullPaths(path);

        public IEnumerable<int> GetSubPathLeafIDs(EndpointPath path) => _inner.GetSubPathLeafIDs(path);

        public int? Contains(IEnumerable<string> epath) => _inner.Contains(epath);

        public bool SetID(EndpointPath epath) => _inner.SetID(epath);

        public bool GetExistingPath(string endpointPath, out EndpointPath path, char delimiter = '#') => _inner.GetExistingPath(endpointPath, out path, delimiter);

        public bool GetExistingPath(IEnumerable<string> endpointPath, out EndpointPath path) => _inner.GetExistingPath(endpointPath, out path);

        public int? GetID(IEnumerable<string> nodes) => _inner.GetID(nodes);

        public IReadOnlyList<EndpointPath> GetRoots() => _inner.GetRoots();

        public IReadOnlyList<IPathTreeNode> GetPredefinedEndpointTree() => _inner.GetPredefinedEndpointTree();

        /// <summary>The cache lives as long as its container; its repository stays open with it.</summary>
        public void Dispose()
        {
        }
    }
}
