/*
 * Array-backed node data for nodes numbered 0 to elements - 1, fixed in size at construction.
 */
namespace RENDALOR.MolGraph.Algorithms.Data
{
    public class NodeHelperIndex<T> : NodeHelperAbstract<int, T>
    {
        protected T[] nodeInfo;

        public NodeHelperIndex(int elements)
        {
            nodeInfo = new T[elements];
        }

        public override T GetInfo(int node)
        {
            // A node never set reads as default(T); an index outside the range throws
            // IndexOutOfRangeException.
            return nodeInfo[node];
        }

        public override void Add(int node, T value)
        {
            // Unlike the dictionary version, Add simply overwrites, so it behaves the same as
            // Update.
            nodeInfo[node] = value;
        }

        /// <summary>
        /// Explicit for update
        /// </summary>
        public void Update(int node, T value)
        {
            nodeInfo[node] = value;
        }
    }
}
