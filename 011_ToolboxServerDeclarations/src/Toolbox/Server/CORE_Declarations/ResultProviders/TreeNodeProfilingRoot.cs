/*
 * The profiling root groups nodes without results of its own and takes its caption from Resource1.
 * CloneToNewParent copies this node under a new parent, then walks the original subtree and its
 * copy in step, copying only children that implement ICloneableProvider. Its statistics, which are
 * also sent in its transport node, come from GetContainedResultsStatistic for the given list.
 */
using RENDALOR.Toolbox.CS.Declarations.EndpointTree;
using RENDALOR.Toolbox.CS.Declarations.Results;
using RENDALOR.Toolbox.Server.Declarations.ChemList;
using Toolbox.General;
using Toolbox.General.EndpointTree.Profiling;

namespace RENDALOR.Toolbox.Server.Declarations.ResultProviders.Profiling
{
    /// <summary>
    /// The root of the profiling nodes (profiler types, profilers, metabolisers).
    /// </summary>
    public class TreeNodeProfilingRoot : NoResultProvider, ITreeNodeProfile
    {
        public TreeNodeProfilingRoot(ResultProvider parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Copies only this node; CloneToNewParent adds the children.
        /// </summary>
        private TreeNodeProfilingRoot(TreeNodeProfilingRoot copyFrom, ResultProvider newParent)
            : base(copyFrom, newParent)
        {
        }

        public override string Caption => Resource1.TreeNodeCategory_Profiling;

        /// <summary>
        /// A copy of this node and of the nodes below it, under <paramref name="newParent"/>.
        /// </summary>
        public TreeNodeProfilingRoot CloneToNewParent(ResultProvider newParent)
        {
            var clone = new TreeNodeProfilingRoot(this, newParent);
            CloneChildNodes(this, clone);
            return clone;
        }

        private static void CloneChildNodes(ResultProvider from, ResultProvider to)
        {
            foreach (ResultProvider child in from.ChildNodes)
            {
                // A child that can't be cloned is skipped with its whole subtree, so its cloneable
                // descendants are not copied either.
                if (!(child is ICloneableProvider cloneable))
                    continue;
                // The clone is built with the new parent and then listed under it by AddChildNode.
                ResultProvider childClone = cloneable.Clone(to);
                to.AddChildNode(childClone);
                CloneChildNodes(child, childClone);
            }
        }

        public override TreeNodeTransportAbstract ToTransportNode(AbstractListContainer theList, TreeNodeTransporter nodeTransporter)
        {
            return new TreeNodeProfilingRootTransport(this, GetNodeStatistic(theList));
        }

        public override NodeStatistic GetNodeStatistic(AbstractListContainer forList)
        {
            return GetContainedResultsStatistic(forList, true);
        }
    }
}
