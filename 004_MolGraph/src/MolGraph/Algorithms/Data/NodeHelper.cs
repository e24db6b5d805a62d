/*
 * Keeps per-node data in a dictionary keyed by node. Add insists the key is new, while Update
 * inserts or overwrites.
 */
using System.Collections.Generic;

namespace RENDALOR.MolGraph.Algorithms.Data
{
    public class NodeHelper<TK, T> : NodeHelperAbstract<TK, T>
    {
        protected readonly Dictionary<TK, T> NodeInfo;

        #region Ctor

        public NodeHelper()
        {
            NodeInfo = new Dictionary<TK, T>();
        }

        #endregion

        #region Methodos

        public override T GetInfo(TK node)
        {
            // Throws KeyNotFoundException when the node was never added.
            return NodeInfo[node];
        }

        public override void Add(TK node, T value)
        {
            // Throws ArgumentException if the node already has data; use Update to replace it.
            NodeInfo.Add(node, value);
        }

        /// <summary>
        /// Explicit for update
        /// </summary>
        public void Update(TK node, T value)
        {
            NodeInfo[node] = value;
        }

        #endregion
    }
}
