/*
 * A SMARTS bracket atom built as a tree of operands joined by one logical operator, each operand
 * an atom node or a nested expression. Matching walks the tree: Or needs any operand, Not inverts
 * its first operand, and every other operator needs all operands. RNode operands receive the
 * target graph, so recursive searches inside can run. ExpressionText writes the tree back, and
 * ToDaylightSMILES wraps it in brackets with any atom class.
 */
using System.Collections.Generic;
using System.Linq;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.Search;

namespace RENDALOR.MolGraph.Smart.SearchNodes
{
    /// <summary>
    /// SMARTS bracket atom with logical operators: its operands (atoms, negations, recursive SMARTS) joined by one operator.
    /// </summary>
    public class ExpressionNode : RNode
    {
        /// <summary>
        /// Parses a SMARTS atom expression, with or without its brackets ("[C,N;R]", "C").
        /// </summary>
        public ExpressionNode(string expression) : base(ChemicalElement.X, SmartAtomAromacity.Any)
        {
            var node = SmartSearchWrapper.ParseAtomExpression(expression);
            // A parse that yields a single atom is wrapped as a None expression with that one
            // operand, which the default branch of CanMatch then matches alone.
            if (node is ExpressionNode expr)
            {
                Operator = expr.Operator;
                Nodes = expr.Nodes;
            }
            else
            {
                Operator = LogicalOperator.None;
                Nodes = new List<IAtom> { node };
            }
        }

        public ExpressionNode(LogicalOperator op, IEnumerable<IAtom> nodes) : base(ChemicalElement.X, SmartAtomAromacity.Any)
        {
            Operator = op;
            Nodes = nodes.ToList();
        }

        public ExpressionNode(ExpressionNode node) : base(node)
        {
            Operator = node.Operator;
            // The copy refers to the same operand list, so editing the Nodes of one changes the
            // other.
            Nodes = node.Nodes;
        }

        /// <summary> Operator joining the operands (Not and None have one operand). </summary>
        public LogicalOperator Operator { get; }

        /// <summary> Operands of the expression. </summary>
        public List<IAtom> Nodes { get; }

        public override bool CanMatch(IAtom other)
        {
            // Uses the target graph recorded by GetMatchStates for the running search.
            return CanMatch(other, SearchTarget);
        }

        public override bool CanMatch(IAtom other, IAtomsGraph<IConnectedAtom> target)
        {
            switch (Operator)
            {
                case LogicalOperator.Or:
                    return Nodes.Any(x => Matches(x, other, target));
                case LogicalOperator.Not:
                    return !Matches(Nodes[0], other, target);
                default:
                    // Operators other than Or and Not land here, None included; an empty operand
                    // list matches every atom.
                    return Nodes.All(x => Matches(x, other, target));
            }
        }

        private static bool Matches(IAtom node, IAtom other, IAtomsGraph<IConnectedAtom> target)
        {
            return node is RNode rNode ? rNode.CanMatch(other, target) : node.CanMatch(other);
        }

        /// <summary> The expression without brackets. </summary>
        internal string ExpressionText()
        {
            // Nested expressions are written without brackets and other operands lose theirs. If
            // Or is written as ',', operands "[C]" and "[N+]" join as "C,N+".
            var operands = Nodes.Select(x => x is ExpressionNode e ? e.ExpressionText() : Unbracket(x.ToDaylightSMILES()));
            if (Operator == LogicalOperator.Not)
                return "!" + operands.First();
            return string.Join(Operator.ToDaylightRepresentation(), operands);
        }

        private static string Unbracket(string text)
        {
            return text.StartsWith("[") && text.EndsWith("]") ? text.Substring(1, text.Length - 2) : text;
        }

        public override string ToDaylightSMILES()
        {
            return "[" + ExpressionText() + (ChemicalClass > 0 ? ":" + ChemicalClass : "") + "]";
        }

        public override IEditableConnectedAtom CloneAtom()
        {
            return new ExpressionNode(this);
        }
    }
}
