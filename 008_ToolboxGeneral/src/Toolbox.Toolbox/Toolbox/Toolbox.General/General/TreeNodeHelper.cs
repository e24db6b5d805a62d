/*
 * Turns tree nodes into designations and walks a node's descendants depth-first, with a callback
 * deciding for each child whether to descend further.
 */
using System;
using JetBrains.Annotations;
using Toolbox.General.EndpointTree;
using Toolbox.General.EndpointTree.Endpoint;
using Toolbox.General.Metadata;

namespace Toolbox.General.Helper
{
    public static class TreeNodeHelper
    {
        #region Conversion to designation

        public static IDesignation ToDesignation([NotNull] this ITreeNode treeNode)
        {
            // Endpoint nodes are returned as they are; other nodes get a designation built from
            // their path captions.
            if (treeNode is ITreeNodeEndpoint sp)
                return sp;
            return new Designation(treeNode.PathCaptions, Description.EmptyDescription);
        }

        #endregion

        public static void TraceChildNodes(this ITreeNode node, Func<ITreeNode, bool> action)
        {
            //returns true when to continue
            foreach (ITreeNode childTreeNode in node.ChildTreeNodes)
            {
                var b = action.Invoke(childTreeNode);
                // A false result skips only this child's subtree; its siblings are still visited.
                if (b)
                    TraceChildNodes(childTreeNode, action);
            }
        }
    }
}
