using System.Collections.Generic;
using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.Smart.SearchNodes
{
    /// <summary>
    /// Items node that uses up its items as far as their counts allow.
    /// </summary>
    public class ExhaustNode : ItemsNode
    {
        public ExhaustNode(IEnumerable<RSmart> items) : base(items)
        {
        }

        public ExhaustNode(ExhaustNode node) : base(node)
        {
        }

        public override IEditableConnectedAtom CloneAtom()
        {
            return new ExhaustNode(this);
        }
    }
}
