/*
 * An endpoint tree path with a nullable id: parsing a string sets the id to 0, building from nodes
 * keeps the given id or null, and copying a RigidPath takes an explicit id.
 */
namespace RENDALOR.Toolbox.Server.Declarations.Data
{
    using System.Collections.Generic;
    using global::Toolbox.General.EndpointTree;

    public class EndpointPath : RigidPath
    {
        public int? Id;

        public EndpointPath(string path, char delimiter = '#') : base(path, delimiter)
        {
            Id = 0;
        }

        public EndpointPath(IEnumerable<string> nodes, int? pathId = default(int?)) : base(nodes)
        {
            Id = pathId;
        }

        public EndpointPath(int pathId, RigidPath path) : base(path)
        {
            Id = pathId;
        }
    }
}
