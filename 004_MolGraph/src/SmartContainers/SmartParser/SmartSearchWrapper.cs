/*
 * Turns a SMARTS string into an RSmart query graph and runs that graph against molecules.
 * SmartMatch and SmartMap parse first, then hand the query to its own Search or GetMaps. Parse
 * walks the string one character at a time, keeping the last atom, a pending bond, a stack of
 * branch points and a table of open ring closures, and sends each atom to ParseAtom. Bracket atoms
 * go down a precedence chain: ParseAnd for ';' and then ',', ParseHighAnd for '&' or adjacency,
 * ParseUnary for '!', ParsePrimitive for a single primitive, with Combine joining the operands of
 * each level. A recursive $(...) primitive calls Parse again on its inner text.
 */
using System.Collections.Generic;
using System.Linq;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.AtomQualifiers;
using RENDALOR.MolGraph.Declarations.Exceptions;
using RENDALOR.MolGraph.Declarations.Search;
using RENDALOR.MolGraph.Smart.Parse;
using RENDALOR.MolGraph.Smart.SearchNodes;
using RENDALOR.MolGraph.Smart.SmartPropertyDefinitions;
using RENDALOR.MolGraph.Smart.SubSearch;
using RENDALOR.MolGraph.Stereo;

namespace RENDALOR.MolGraph.Smart
{
    /// <summary>
    /// Parses SMARTS into a query graph (RSmart) and searches it in molecules.
    /// </summary>
    public static class SmartSearchWrapper
    {
        /// <summary>
        /// Whether the molecule holds the SMARTS fragment (the whole molecule, when exactMatch).
        /// </summary>
        public static bool SmartMatch(string smarts, IAtomsGraph<IConnectedAtom> molecule, bool exactMatch)
        {
            // The query is parsed again on every call, so a malformed SMARTS raises
            // SmartParseException here; no cancellation token is passed.
            var query = Parse(smarts);
            return query.Search(molecule, null, new SearchOptions { ExactMatch = exactMatch });
        }

        /// <summary>
        /// Maps of the SMARTS fragment on the molecule, at most maxMaps, each atom set once when unique.
        /// </summary>
        public static MappingsCollection SmartMap(string smarts, IAtomsGraph<IConnectedAtom> molecule, int maxMaps, bool unique, bool exactMatch)
        {
            // MaxMaps caps the number of maps, and UniqueMapping is handed to the query's GetMaps
            // together with ExactMatch.
            var query = Parse(smarts);
            return query.GetMaps(molecule, null, new MapOptions { MaxMaps = maxMaps, UniqueMapping = unique, ExactMatch = exactMatch });
        }

        /// <summary>
        /// Parses a SMARTS string: atoms, bracket atom expressions, bonds, branches, ring closures, "." between parts and
        /// component groups: the parts of one "( )" group match in one target component, two groups in two components.
        /// </summary>
        public static RSmart Parse(string smarts)
        {
            // Blank or whitespace-only input is rejected at position 0 before any state is built.
            if (string.IsNullOrWhiteSpace(smarts))
                throw new SmartParseException(smarts, "Empty SMARTS", 0);

            var query = new RSmart();
            // A "(" branch pushes the atom it leaves from; the matching ")" pops it, so the next
            // atom bonds back to that branch point.
            var branches = new Stack<RNode>();
            // Maps a ring number to the atom that opened it and the bond written before the
            // opening digit.
            var rings = new Dictionary<int, (RNode atom, BondConcept bond)>();
            // The atom the next atom bonds to; it is null at the start, after "." and after a
            // closed component group.
            RNode previous = null;
            BondConcept bond = null;
            int position = 0, group = 0;
            // group numbers the component groups from 1; groupClosed is set right after a group's
            // ")" and allows only "." to follow, so "(CC)C" fails at the last C.
            bool inGroup = false, groupClosed = false;
            while (position < smarts.Length)
            {
                char symbol = smarts[position];
                if (groupClosed && symbol != '.')
                    throw new SmartParseException(smarts, "Expect . after component group", position);
                // A "(" with no atom before it, no open group and no pending bond opens a
                // component group, not a branch; "(C).(N)" gives groups 1 and 2.
                if (symbol == '(' && previous == null && !inGroup && bond == null)
                {
                    inGroup = true;
                    group++;
                    query.ContainsComponentDefinition = true;
                    position++;
                }
                else if (symbol == '(')
                {
                    if (previous == null)
                        throw new SmartParseException(smarts, "Branch without atom", position);
                    branches.Push(previous);
                    position++;
                }
                else if (symbol == ')' && branches.Count == 0 && inGroup)
                {
                    // A ")" with no branch open inside a group closes the group, which needs at
                    // least one atom and no bond left dangling.
                    if (previous == null || bond != null)
                        throw new SmartParseException(smarts, "Empty component group", position);
                    inGroup = false;
                    groupClosed = true;
                    previous = null;
                    position++;
                }
                else if (symbol == ')')
                {
                    if (branches.Count == 0)
                        throw new SmartParseException(smarts, "Unopened branch", position);
                    if (bond != null)
                        throw new SmartParseException(smarts, "Bond without atom", position);
                    previous = branches.Pop();
                    position++;
                }
                else if (symbol == '.')
                {
                    // A "." ends the current part, so nothing bonds across it, and it lifts the
                    // groupClosed restriction.
                    previous = null;
                    bond = null;
                    groupClosed = false;
                    position++;
                }
                else if (char.IsDigit(symbol) || symbol == '%')
                {
                    // Ring closures: the first use of a number stores the atom, the second bonds
                    // back to it and frees the number for reuse.
                    if (previous == null)
                        throw new SmartParseException(smarts, "Ring closure without atom", position);
                    int ring = ParseRingNumber(smarts, ref position);
                    if (rings.TryGetValue(ring, out var open))
                    {
                        rings.Remove(ring);
                        // A bond written at the closing digit wins over the one stored at the
                        // opening; in "C=1CC1" the bond-less closing digit uses the stored '='.
                        Connect(open.atom, previous, bond ?? open.bond);
                    }
                    else
                        rings.Add(ring, (previous, bond));
                    bond = null;
                }
                else if (bond == null && symbol != '[' && BondExpressionParser.Parse(smarts, ref position, out var parsedBond))
                {
                    bond = parsedBond;
                }
                else
                {
                    var atom = ParseAtom(smarts, ref position);
                    // Atoms inside a component group carry its number as ConnectedComponent.
                    if (inGroup)
                        atom.ConnectedComponent = group;
                    query.AddAtom(atom);
                    if (previous != null)
                        Connect(previous, atom, bond);
                    else if (bond != null)
                        throw new SmartParseException(smarts, "Bond without atom", position);
                    bond = null;
                    previous = atom;
                }
            }
            // A group left open is reported as an unclosed branch.
            if (branches.Count > 0 || inGroup)
                throw new SmartParseException(smarts, "Unclosed branch", smarts.Length);
            if (rings.Count > 0)
                throw new SmartParseException(smarts, "Unclosed ring", smarts.Length);
            if (bond != null)
                throw new SmartParseException(smarts, "Bond without atom", smarts.Length);
            // This runs only after every link exists, so ring-closure neighbours count toward the
            // three needed.
            foreach (var atom in query.Where(x => x.Parity.IsThetraedral() && x.Links.Count < 3))
                atom.Parity = Parity.None; // too few neighbours to place
            StereoHelper.ToInternalRepresentation(query);
            return query;
        }

        private static int ParseRingNumber(string smarts, ref int position)
        {
            // A bare digit is a ring number 0–9; "%" must be followed by exactly two digits, so
            // "%12" gives 12 and advances position by 3.
            if (smarts[position] != '%')
                return smarts[position++] - '0';
            if (position + 2 >= smarts.Length || !char.IsDigit(smarts[position + 1]) || !char.IsDigit(smarts[position + 2]))
                throw new SmartParseException(smarts, "Expect two digits after %", position);
            int ring = int.Parse(smarts.Substring(position + 1, 2));
            position += 3;
            return ring;
        }

        /// <summary>
        /// Bonds two query atoms; no bond written means single or aromatic. A plain bond primitive becomes a bond of
        /// its type (so / and \ give the double bond its configuration), an expression a SMARTS link.
        /// </summary>
        private static void Connect(RNode atom1, RNode atom2, BondConcept bond)
        {
            // The exact type SimpleBond is checked, so subclasses and inverted bonds take the
            // SmartAtomLink path below.
            if (bond == null || (bond.GetType() == typeof(SimpleBond) && !((SimpleBond)bond).IsInverted))
            {
                // With no bond written, both directions get SmartSingleOrAromatic; the back link
                // gets the reverse of the type.
                var type = bond?.Bond ?? BondType.SmartSingleOrAromatic;
                atom1.AddLink(atom2, type);
                atom2.AddLink(atom1, type.Reverse());
                return;
            }
            // Both atoms get a SmartAtomLink that shares the same bond object.
            atom1.AddLink(new SmartAtomLink(atom2, bond));
            atom2.AddLink(new SmartAtomLink(atom1, bond));
        }

        private static RNode ParseAtom(string smarts, ref int position)
        {
            if (smarts[position] == '[')
            {
                // Nesting is counted, so in "[$([NH2])]" the inner ']' brings the depth from 2 to
                // 1 and the outer one to 0, ending the atom there.
                int end = ClosingBracket(smarts, position);
                var node = ParseAtomExpression(smarts.Substring(position, end - position + 1));
                position = end + 1;
                return node;
            }
            // The atom library reads an organic-subset atom and reports how many characters it
            // used.
            if (!SmartLibrary.lazyAtoms.Value.ParseNonBracket(smarts, position, out int length, out ParsedSmartAtom atom))
                throw new SmartParseException(smarts, "Unknown atom", position);
            position += length;
            return new PropNode(atom.Element, atom.Aromacity);
        }

        private static int ClosingBracket(string text, int open)
        {
            // When no bracket closes, the error points to the opening bracket.
            int depth = 0;
            for (int i = open; i < text.Length; i++)
            {
                if (text[i] == '[') depth++;
                else if (text[i] == ']' && --depth == 0) return i;
            }
            throw new SmartParseException(text, "Unclosed bracket atom", open);
        }

        /// <summary>
        /// Parses a SMARTS atom ("[...]" or a bare atom) into a node: a PropNode when the atom is one element with its
        /// primitives, else an ExpressionNode. Precedence from low to high: ";", ",", "&amp;" (or nothing), "!".
        /// </summary>
        internal static RNode ParseAtomExpression(string expression)
        {
            // A bare atom must use the whole text, so trailing characters are an error.
            if (!expression.StartsWith("["))
            {
                int start = 0;
                var bare = ParseAtom(expression, ref start);
                if (start != expression.Length)
                    throw new SmartParseException(expression, "Unexpected text after atom", start);
                return bare;
            }
            // The brackets are stripped, and a trailing ":n" atom class is cut off before parsing;
            // "[CH3:5]" parses "CH3" and gets class 5.
            string text = expression.Substring(1, expression.Length - 2);
            var atomClass = AtomClass.Match(text);
            if (atomClass.Success)
                text = text.Substring(0, atomClass.Index);
            int position = 0;
            // The lowest level splits on ';' (And), each part on ',' (Or), and each of those goes
            // to ParseHighAnd; "C,N;X3" becomes And(Or(C,N), X3).
            var node = ParseAnd(text, ref position, ';', LogicalOperator.And, (string t, ref int p) => ParseAnd(t, ref p, ',', LogicalOperator.Or, ParseHighAnd));
            // One is added to position so it points into the bracketed expression, past the '['.
            if (position != text.Length)
                throw new SmartParseException(expression, "Unexpected character", position + 1);
            if (atomClass.Success)
                node.ChemicalClass = short.Parse(atomClass.Groups[1].Value);
            return node;
        }

        /// <summary> Atom class (map number) at the end of a bracket atom: ":n". </summary>
        private static readonly System.Text.RegularExpressions.Regex AtomClass = new System.Text.RegularExpressions.Regex(@":(\d+)$");

        private delegate RNode Operand(string text, ref int position);

        /// <summary>
        /// Reads operands separated by the given character and joins them with op; a single operand
        /// comes back unchanged through Combine.
        /// </summary>
        private static RNode ParseAnd(string text, ref int position, char separator, LogicalOperator op, Operand operand)
        {
            var nodes = new List<RNode> { operand(text, ref position) };
            while (position < text.Length && text[position] == separator)
            {
                position++;
                nodes.Add(operand(text, ref position));
            }
            return Combine(op, nodes);
        }

        /// <summary>
        /// Operands run until ',' or ';'; an '&amp;' between them is skipped, and operands written
        /// side by side are joined the same way.
        /// </summary>
        private static RNode ParseHighAnd(string text, ref int position)
        {
            var nodes = new List<RNode> { ParseUnary(text, ref position) };
            while (position < text.Length && text[position] != ',' && text[position] != ';')
            {
                if (text[position] == '&')
                    position++;
                nodes.Add(ParseUnary(text, ref position));
            }
            return Combine(LogicalOperator.HighAnd, nodes);
        }

        private static RNode ParseUnary(string text, ref int position)
        {
            if (position >= text.Length)
                throw new SmartParseException(text, "Expect atom primitive", position);
            // Each '!' wraps the next unary, so "!!C" gives Not(Not(C)).
            if (text[position] == '!')
            {
                position++;
                return new ExpressionNode(LogicalOperator.Not, new[] { ParseUnary(text, ref position) });
            }
            return ParsePrimitive(text, ref position);
        }

        /// <summary>
        /// One primitive: a recursive $(...), or an element (symbol, #n, *, A, a) with the properties that follow it,
        /// or properties alone.
        /// </summary>
        private static RNode ParsePrimitive(string text, ref int position)
        {
            // Depth counting starts at the '(' after '$', so "$(C(=O)O)" ends at the last ')'; the
            // text between is parsed as a full SMARTS and wrapped in a SmartNode.
            if (text[position] == '$')
            {
                if (position + 1 >= text.Length || text[position + 1] != '(')
                    throw new SmartParseException(text, "Expect ( after $", position);
                int depth = 0, end = position + 1;
                for (; end < text.Length; end++)
                {
                    if (text[end] == '(') depth++;
                    else if (text[end] == ')' && --depth == 0) break;
                }
                if (end >= text.Length)
                    throw new SmartParseException(text, "Unclosed recursive SMARTS", position);
                var smart = Parse(text.Substring(position + 2, end - position - 2));
                position = end + 1;
                return new SmartNode(smart);
            }

            PropNode node;
            // When an element is read, only properties aligned after the element identity are
            // parsed, then the chirality is taken.
            if (SmartLibrary.lazyAtoms.Value.Parse(text, position, out int length, out ParsedSmartAtom atom))
            {
                node = new PropNode(atom.Element, atom.Aromacity) { PutSelfBracket = true };
                position += length;
                node.Properties.Parse(text.Substring(position), out int parsed, SmartPropertyAlignment.AfterElementIdentity);
                position += parsed;
                TakeChirality(node);
            }
            else
            {
                // Without an element the node matches any atom and may hold properties of either
                // alignment; if none can be read, the primitive is unknown.
                node = new PropNode(ChemicalElement.X, SmartAtomAromacity.Any) { PutSelfBracket = true };
                node.Properties.Parse(text.Substring(position), out int parsed, SmartPropertyAlignment.AfterElementIdentity, SmartPropertyAlignment.BeforeElementIdentity);
                if (parsed == 0)
                    throw new SmartParseException(text, "Unknown atom primitive", position);
                position += parsed;
            }
            return node;
        }

        /// <summary>
        /// The chirality primitive becomes the parity of the node (as a SMILES atom has it), for the stereo match.
        /// </summary>
        private static void TakeChirality(PropNode node)
        {
            // The chirality is moved from the properties to the node's parity, so it is not also
            // checked as a property.
            var parity = node.Properties.GetChiralityInfo();
            if (parity == Parity.None)
                return;
            node.Properties.SetChiralityInfo(Parity.None);
            int hydrogens = node.Properties.GetPropertyValue(SmartPropertyCategory.TotalHCount);
            // The argument passed is 1 only when the total H count is exactly 1, and 0 otherwise.
            node.Parity = parity.Dayligth4NeigboursTo3Neighbours(hydrogens == 1 ? 1 : 0);
        }

        /// <summary>
        /// Joins operands; a conjunction of property nodes with at most one element and no repeated property becomes one node.
        /// </summary>
        private static RNode Combine(LogicalOperator op, List<RNode> nodes)
        {
            // Or operands are never merged, and only nodes whose exact type is PropNode are
            // candidates, so SmartNode and ExpressionNode operands keep an ExpressionNode.
            if (nodes.Count == 1)
                return nodes[0];
            if (op != LogicalOperator.Or && nodes.All(x => x.GetType() == typeof(PropNode)))
            {
                var props = nodes.Cast<PropNode>().ToList();
                var elements = props.Where(x => x.Element != ChemicalElement.X || x.Aromacity != SmartAtomAromacity.Any).ToList();
                var categories = props.SelectMany(x => Categories(x.Properties)).ToList();
                // Merging needs at most one operand that limits element or aromaticity and no
                // property category given twice; two H counts, for example, stay an
                // ExpressionNode.
                if (elements.Count <= 1 && categories.Distinct().Count() == categories.Count)
                {
                    // The merged node takes the element, aromaticity and parity of the
                    // constraining operand, or of the first operand when none constrains, and
                    // collects the properties of all operands.
                    var first = elements.FirstOrDefault() ?? props[0];
                    var merged = new PropNode(first.Element, first.Aromacity) { PutSelfBracket = true, Parity = first.Parity };
                    merged.Properties = new SmartPropertyBucket(props.SelectMany(x => Categories(x.Properties).Select(c => x.Properties.FindPropertyByCategory(c))));
                    return merged;
                }
            }
            return new ExpressionNode(op, nodes);
        }

        private static IEnumerable<SmartPropertyCategory> Categories(SmartPropertyBucket bucket)
        {
            // Lists the property categories set in the bucket, leaving out None.
            return System.Enum.GetValues<SmartPropertyCategory>().Where(c => c != SmartPropertyCategory.None && bucket.FindPropertyByCategory(c) != null);
        }
    }
}
