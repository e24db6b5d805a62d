/*
 * Parses the bond part of a SMARTS pattern into a tree of BondConcept nodes. Parse reads tokens
 * from the current position through ParseToken, which tries a bond symbol with ParseBond before a
 * logical operator with ParseOperator. Each of these peeks with ConsumeChar and advances the
 * shared position only on success. Not tokens become a flag for the next bond, the other tokens
 * are collected in order, and Reduce folds that list from right to left into one node. Parsing
 * stops at the first character that is neither a bond nor an operator, and position is left there
 * for the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.Smart
{
    namespace Parse
    {
        public static class BondExpressionParser
         {
             /// <summary>
             /// Reads one character without moving the position. Past the end it yields '\0' and
             /// false, so callers stop cleanly at the end of the string.
             /// </summary>
             private static bool ConsumeChar(string smiles, int position, out char symbol)
             {
                 if (smiles.Length <= position)
                 {
                     symbol = '\0';
                     return false;
                 }

                 symbol = smiles[position];
                 return true;
             }
            /// <summary>
            /// Returns false with a null bond when no token can be read at position. Otherwise
            /// position ends just after the last consumed token.
            /// </summary>
            public static bool Parse(string smiles, ref int position, out BondConcept bond)
            {
                //  A bond may contain exceptions 
                //  A bond may contain combinations AND (& ,),OR (,) and implicit AND
                //  Multiple bonds may connect 
                List<BondConcept> stack = new List<BondConcept>();
                // Each Not token toggles this flag, so two Nots in a row cancel. A pending value
                // is attached to the next token and then cleared.
                bool invert = false;
                while (ParseToken(smiles, ref position, out var entry))
                {
                    if (entry.SupportOperation(LogicalOperator.Not))
                    {
                        invert = !invert;
                        continue;
                    }
                    else if (invert)
                    {
                        ((SimpleBond)entry).SetInvert(invert);
                        invert = false;
                    }
                    stack.Add(entry);
                    if (position >= smiles.Length)
                        break;
                }
                if (stack.Count == 0)
                {
                    bond = null;
                    return false;
                }
                // Folding starts from the rightmost token. For "=#" the list is [Double, Triple]:
                // bond starts as Triple, and Reduce(Triple, Double) joins the two non-logical
                // bonds in an ImplicitAnd expression.
                bond = stack.Last();
                for (int i = stack.Count - 2; i >= 0; i--)
                    bond = Reduce(bond, stack[i]);
                return stack.Count > 0;
            }

            private static bool ParseBond(string smiles, ref int position, out BondConcept match)
            {
                match = null;
                if (!ConsumeChar(smiles, position, out var bc))
                    return false;

                if (!bc.IsBond(out BondType bond))
                    return false;

                position++;

                // Check if bond is stereo and whether we please match the inverse
                if (bond.IsStereo() && ConsumeChar(smiles, position, out bc) && bc == '?')
                {
                    position++;
                    match = new StereoBond(bond, true);

                }
                else
                    match = new SimpleBond(bond);
                return true;
            }

            private static bool ParseOperator(string smiles, ref int position, out BondConcept match)
            {
                match = null;

                if (!ConsumeChar(smiles, position, out var oc))
                    return false;

                // The C-Bond Operators (and can be ommited in many situations)
                LogicalOperator op = oc.Operator();

                if (op == LogicalOperator.None)
                    return false;

                match = new BondExpression(op);
                position++;
                return true;
            }

            private static bool ParseToken (string smiles, ref int position, out BondConcept match)
            {
                // Bond symbols are tried first, so a character that both IsBond and Operator
                // accept is read as a bond.
                return ParseBond(smiles, ref position, out match)
                    || ParseOperator(smiles, ref position, out match);              


            }
            /// <summary>
            /// This methods tries to simplify our extending bond logic
            /// </summary>
            private static BondConcept Reduce(BondConcept top, BondConcept newNode)
            {
                // top is the tree built so far from the tokens to the right, and newNode is the
                // next token to its left. The same node on both sides is returned unchanged.
                if (top == newNode)
                {
                    return newNode;
                }                
                // An operator expression of one of these kinds takes the tree built so far as its
                // operand and becomes the new root.
                if (newNode.SupportOperation(LogicalOperator.HighAnd, LogicalOperator.And, LogicalOperator.Or, LogicalOperator.ImplicitAnd))
                {
                    // OR { , &} are stronger than AND (&)
                    ((BondExpression)newNode).AddOperand(top);
                    return newNode;
                }
                // Otherwise an And, Or or ImplicitAnd expression at the root absorbs the node to
                // its left as another operand.
                if (top.SupportOperation(LogicalOperator.And, LogicalOperator.Or, LogicalOperator.ImplicitAnd))
                {
                    // OR { , &} are stronger than AND (&)
                    if (newNode.SupportOperation(LogicalOperator.And, LogicalOperator.Or))
                    {
                        ((BondExpression)newNode).AddOperand(top);
                        return newNode;
                    }
                    ((BondExpression)top).AddOperand(newNode);
                    return top;
                }

                // Two adjacent non-logical nodes are wrapped in a new ImplicitAnd, with the left
                // node first.
                if (!newNode.IsLogical && !top.IsLogical)
                {
                    // Multiple bonds allowed (AND implicit)
                    return new BondExpression(LogicalOperator.ImplicitAnd, new BondConcept[] { newNode, top });
                }
                // A non-logical node is added to a Not expression at the root. Any pairing not
                // handled above throws ArgumentException.
                if (!newNode.IsLogical && top.SupportOperation(LogicalOperator.Not))
                {
                    ((BondExpression)top).AddOperand(newNode);
                    return top;
                }
                if (newNode.SupportOperation(LogicalOperator.Not))
                {
                    throw new ArgumentException();
                }
                throw new ArgumentException();
            }
        }
    }
}
