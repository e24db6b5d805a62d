/*
 * Declares EndpointPath storage on top of ITBRepository. It expands a path into full paths and
 * leaf IDs, resolves node-name sequences to IDs, and lists roots and the predefined tree.
 */
using RENDALOR.Queries.Definitions.DataQuery;
using RENDALOR.Toolbox.Server.Declarations.Data;
using System.Collections.Generic;

namespace RENDALOR.Toolbox.Server.Declarations.Repositories
{
    public interface IEndpointPathRepository : ITBRepository<EndpointPath>
    {
        IEnumerable<EndpointPath> GetFullPaths(EndpointPath path);
        IEnumerable<int> GetSubPathLeafIDs(EndpointPath path);

        /// <summary>
        /// Contains and GetID return int?, so a null result is distinct from every ID.
        /// </summary>
        int? Contains(IEnumerable<string> epath);
        bool SetID(EndpointPath epath);

        /// <summary>
        /// The string form takes a delimiter that defaults to '#'. Both overloads report success as
        /// a bool and hand the path back through the out parameter.
        /// </summary>
        bool GetExistingPath(string endpointPath, out EndpointPath path,char delimiter='#');
        bool GetExistingPath(IEnumerable<string> endpointPath, out EndpointPath path);

        int? GetID(IEnumerable<string> nodes);

        IReadOnlyList<EndpointPath> GetRoots();
        IReadOnlyList<IPathTreeNode> GetPredefinedEndpointTree();
    }
}
