namespace RENDALOR.MolGraph.Algorithms.Data
{
    /// <summary>
    /// Stores and looks up per-node information by node key.
    /// </summary>
    public abstract class NodeHelperAbstract<TK, T>
    {
        /// <summary>
        /// Retrive the info on one node.
        /// </summary>
        public abstract T GetInfo(TK node);

        /// <summary>
        /// Add new node information.
        /// </summary>
        public abstract void Add(TK node, T value);
    }
}
