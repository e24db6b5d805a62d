using System;
using System.Collections.Generic;
using System.Linq;

namespace RENDALOR.MolGraph.Smart {
    /// <summary>
    /// Represent high level bond expression. Edition allows write sure expressions
    /// </summary>
    public class BondExpression: BondConcept {
        /// <summary>
        /// Gets or set logical operator
        /// </summary>
        public LogicalOperator Operator { get; set; }

        /// <summary>
        /// Always returns BondType.Stereo
        /// </summary>
        public override Declarations.BondType Bond => Declarations.BondType.Stereo;
        /// <summary>
        /// Gets or sets expression for list of bond concepts
        /// </summary>
        public IList<BondConcept> Expression { get; set; }

        /// <summary>
        /// Always returns true
        /// </summary>
        public override bool IsLogical => true;

        /// <summary>
        /// Always returns false
        /// </summary>
        public override bool IsSimpleBond => false;

        /// <summary>
        /// Create new high level bond expression with operator and expression
        /// </summary>
        /// <param name="op">logical operator</param>
        /// <param name="list">additional logical expression</param>
        public BondExpression(LogicalOperator op, IEnumerable<BondConcept> list) {
            // Copies the input into a new list, so later changes to the source don't affect this
            // expression.
            Operator = op;
            Expression = list.ToList();
        }

        /// <summary>
        /// Create new high level bond expression with operator, but empty expression
        /// </summary>
        /// <param name="op">logical operator</param>
        public BondExpression(LogicalOperator op) {
            Operator = op;
            Expression = new List<BondConcept>();
        }

        /// <summary>
        /// Add new operand to current expression
        /// </summary>
        /// <param name="operand">new bond operand</param>
        public void AddOperand(BondConcept operand) {
            Expression.Add(operand);
        }

        /// <summary>
        /// Verify if current logical operator of this expression supports input operation
        /// </summary>
        /// <param name="operation">logical operations to verify</param>
        /// <returns>true if input logical operation same as this expression logical operation  </returns>
        public override bool SupportOperation(params LogicalOperator[] operation) {
            return operation.Contains(Operator);
        }

        /// <summary>
        /// Verify if logical expression holds
        /// </summary>
        /// <param name="bondType">current bond tipe to verify</param>
        /// <param name="cyclic">current bond is cyclic bond to verify</param>
        /// <returns>true if bond match this expression</returns>
        public override bool CanMatch(Declarations.BondType bondType, bool cyclic) {
            switch (Operator) {
                case LogicalOperator.And:
                case LogicalOperator.HighAnd:
                    // And over an empty Expression is true; Or over an empty Expression is false.
                    return !Expression.Select(x => x.CanMatch(bondType, cyclic)).Contains(false);
                case LogicalOperator.ImplicitAnd:
                    // Evaluates every operand, whereas Contains alone stops at the first false;
                    // the result is the same as And.
                    var res = Expression.Select(x => x.CanMatch(bondType, cyclic)).ToList();
                    return !res.Contains(false);
                case LogicalOperator.Or:
                    return Expression.Select(x => x.CanMatch(bondType, cyclic)).Contains(true);
                case LogicalOperator.Not:
                    // Not and None use only the first operand, so an empty Expression throws here.
                    return !Expression[0].CanMatch(bondType, cyclic);
                case LogicalOperator.None:
                    return Expression[0].CanMatch(bondType, cyclic);
                // Conjunction has no case and lands here.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Return bond expression in daylight mode
        /// </summary>
        /// <returns>Text representation of bond expression</returns>
        public override string ToDaylightSmiles() {
            var op = Operator.ToDaylightRepresentation();
            // Operands are written in reverse order and joined by the operator text; e.g. Or over
            // [a, b] gives "b,a".
            var res = string.Join(op, Expression.Reverse().Select(expr => expr.ToDaylightSmiles()));
            // A single-operand Not gets the '!' prefix; with more operands '!' only appears
            // between them.
            if (Operator == LogicalOperator.Not && Expression.Count == 1) {
                res = op + res;
            }
            return res;
        }
    }
}
