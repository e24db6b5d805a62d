/*
 * Collects endpoint paths from PushNode and PopNode calls made in tree nesting order. Endpoint
 * path nodes form a stack, the endpoint node sets the endpoint name, and any other node adds a
 * database name. At each leaf path node and at the end of each endpoint, the current state goes to
 * the transformer, and every non-null result is stored in Paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Queries.Definitions.DataQuery;

namespace RENDALOR.Toolbox.Server.Declarations.Data.DataQueryHelpers
{
    public abstract class TreeToInfo
    {
        public abstract void PushNode(PathTreeNode node);
        public abstract void PopNode(PathTreeNode node);
    }

    public class TreeToInfo<T> : TreeToInfo
    {
        public readonly EndpointDefinition Endpoint = new EndpointDefinition();
        public Stack<string> EndpointPath = new Stack<string>();
        public List<string> Databases = new List<string>();
        public ICollection<T> Paths = new List<T>();
        private readonly ToRawObject<T> _transformer;

        public TreeToInfo(ToRawObject<T> transformer) { _transformer = transformer; }

        public override void PushNode(PathTreeNode node)
        {
            if (node is EndpointPathTreeNode) EndpointPath.Push(node.Name);
            else if (node is EndpointTreeNode) Endpoint.Endpoint = node.Name;
            else Databases.Add(node.Name);
        }

        public override void PopNode(PathTreeNode node)
        {
            if (node is EndpointPathTreeNode)
            {
                // The result is built before Pop, so the leaf's own name is part of the path.
                if (node.Leaf) AsRawInfo();
                EndpointPath.Pop();
            }
            else if (node is EndpointTreeNode)
            {
                // Popping a database node changes nothing, so database names accumulate until the
                // endpoint is left; emitting here and then resetting starts the next endpoint
                // empty.
                AsRawInfo();
                Endpoint.Reset();
                Databases.Clear();
            }
        }

        public void AsRawInfo()
        {
            if (_transformer == null) return;
            // The stack enumerates newest first, so Reverse gives root-first order: pushing A then
            // B passes A, B.
            var r = _transformer(EndpointPath.Reverse(), Endpoint, Databases);
            if (r != null) Paths.Add(r);
        }
    }
}
