using System.Collections.Generic;

namespace RENDALOR.Queries.Definitions.DataQuery
{
    /// <summary>
    /// A node of the tree of endpoint paths, endpoints and databases a query searches.
    /// </summary>
    public interface IPathTreeNode
    {
        string Name { get; }

        bool Leaf { get; }
    }

    /// <summary>
    /// A node of the searched tree: <see cref="EndpointPathTreeNode"/>s down to <see cref="EndpointTreeNode"/>s, under
    /// them <see cref="DatabaseTreeNode"/>s.
    /// </summary>
    public abstract class PathTreeNode : IPathTreeNode
    {
        protected PathTreeNode(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public List<PathTreeNode> Children { get; } = new List<PathTreeNode>();

        public bool Leaf => Children.Count == 0;
    }

    /// <summary>A level of the endpoint path.</summary>
    public class EndpointPathTreeNode : PathTreeNode
    {
        public EndpointPathTreeNode(string name) : base(name)
        {
        }
    }

    /// <summary>An endpoint under an endpoint path.</summary>
    public class EndpointTreeNode : PathTreeNode
    {
        public EndpointTreeNode(string name) : base(name)
        {
        }
    }

    /// <summary>A database the data of an endpoint are taken from.</summary>
    public class DatabaseTreeNode : PathTreeNode
    {
        public DatabaseTreeNode(string name) : base(name)
        {
        }
    }
}
