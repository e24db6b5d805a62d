/*
 * Dictionary-backed node data that also carries a public depth counter and a stack, for callers
 * that keep traversal state beside it.
 */
using System.Collections;
using System.Collections.Generic;

namespace RENDALOR.MolGraph.Algorithms.Data
{
    public class NodeHelperStacked<TK, T, TStackVar> : NodeHelper<TK, T>, IEnumerable<T>
    {
        public int Depth = 0;

        public Stack<TStackVar> Stack { get; } = new Stack<TStackVar>();

        public IEnumerator<T> GetEnumerator()
        {
            // Yields only the stored values, in the dictionary's enumeration order, without their
            // node keys.
            foreach (var nodeInfo in NodeInfo.Values)
            {
                yield return nodeInfo;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
