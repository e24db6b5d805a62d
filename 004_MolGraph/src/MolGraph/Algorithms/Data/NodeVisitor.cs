/*
 * One visited flag whose Visit and UnVisit act as test-and-set operations. They report whether the
 * state changed, not just what it is.
 */
namespace RENDALOR.MolGraph.Algorithms.Data
{
    public class NodeVisitor
    {
        private bool _visited;

        public virtual bool UnVisit()
        {
            // Returns false when the node is already unvisited, leaving the state unchanged.
            if (!_visited)
            {
                return false;
            }
            else
            {
                _visited = false;
                return true;

            }
        }

        public virtual bool Visit()
        {
            // A second Visit returns false. A caller can use this single call both to claim a node
            // and to detect a repeat visit.
            if (_visited)
            {
                return false;
            }
            else
            {
                _visited = true;
                return true;

            }
        }

        public virtual bool CanVisit()
        {
            return !_visited;
        }

        public NodeVisitor()
        {
            _visited = false;
        }

    }
}
