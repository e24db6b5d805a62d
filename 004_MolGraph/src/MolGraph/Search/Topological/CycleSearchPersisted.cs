/*
 * Serializes a CyclesSearch to a brace-nested text line and parses such a line back into a
 * CyclesSearch. Both directions walk the public properties that carry PersitInfo, and its flags
 * choose the path: a Restriction<int>, a list of atom or bond restrictions, or a plain value such
 * as a bool. Writing wraps every level in braces, giving a line such as
 * {cycleSize:{in:{6}},strictCycles:{False},strictAtoms:{True}}. Reading finds each named block by
 * counting braces in FindBlock, and any property whose block is absent keeps the value the
 * CyclesSearch constructor gave it.
 */
using System.Linq;
using System;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using RENDALOR.MolGraph.Declarations.Extesions;

namespace RENDALOR.MolGraph.Search.Topological
{
    public static class CycleSearchPersisted
    {
        /// <summary>
        /// Builds the line one property at a time. Undefined restrictions and empty lists produce
        /// an empty string and are left out, but bool properties are written every time, so even a
        /// default search gives entries for strictCycles and strictAtoms.
        /// </summary>
        public static string ToLine(this CyclesSearch cycSearch)
        {
            var cycSearchType = cycSearch.GetType();
            var properties = cycSearchType.GetProperties();

            var sb = new StringBuilder();
            foreach (var prop in properties)
            {
                var attr = prop.GetCustomAttribute<PersitInfo>();
                if (attr == null)
                    continue;

                var persisted = string.Empty;
                if (attr.Restriction)
                {
                    // The cast assumes that every property flagged as Restriction holds a
                    // Restriction<int>.
                    var restriction = (Restriction<int>)prop.GetValue(cycSearch);
                    if (restriction.Defined())
                    {
                        persisted = restriction.ToLine();
                    }
                }
                else if (attr.ElementContainer)
                {
                    // Dispatch is by the exact property name, so a list property with any other
                    // name matches neither case, stays empty and is skipped.
                    switch (prop.Name)
                    {
                        case "Atoms":
                            {
                                if (prop.GetValue(cycSearch) is System.Collections.Generic.List<AtomRestriction> a &&
                                    a.Any(x => true))
                                {
                                    persisted = a.ToLine();
                                }

                                break;
                            }

                        case "Bonds":
                            {
                                if (prop.GetValue(cycSearch) is System.Collections.Generic.List<BondRestriction> a &&
                                    a.Any(x => true))
                                {
                                    persisted = a.ToLine();
                                }

                                break;
                            }
                    }
                }
                else if (prop.GetValue(cycSearch).GetType().IsValueType) //fallback boolean
                {
                    var fourDoubleValue = prop.GetValue(cycSearch);
                    persisted = $@"{{{fourDoubleValue.ToString()}}}";
                }
                else
                {
                    throw new System.NotSupportedException($@"Type {prop.GetType().ToString()} could not be serialiazed");
                }

                // An empty result means the property is at its default, and leaving it out lets
                // the reader fall back to the constructor value.
                if (persisted == string.Empty)
                    continue;

                if (sb.Length > 0)
                    sb.Append(',');

                sb.Append($"{attr.Name}:{persisted}");
            }

            // The outer braces are added only after the loop, so that the sb.Length test above
            // sees just the entries and no leading comma is written.
            sb.Append('}');
            sb.Insert(0, '{');

            return sb.ToString();
        }

        /// <summary>
        /// Writes each entry as elt:{...} and joins them with commas, so two atoms give
        /// {elt:{...},elt:{...}}; an empty list gives {}.
        /// </summary>
        public static string ToLine(this System.Collections.Generic.List<AtomRestriction> alist)
        {
            var persisted = string.Empty;
            foreach (var atom in alist)
            {
                if (persisted != string.Empty)
                {
                    persisted += ",";
                }

                persisted += $"elt:{atom.ToLine()}";
            }

            return persisted = "{" + persisted + "}";
        }

        /// <summary>
        /// Uses the same elt: layout as the atom list, so ToBlock("elt") reads both kinds.
        /// </summary>
        public static string ToLine(this System.Collections.Generic.List<BondRestriction> alist)
        {
            var persisted = string.Empty;
            foreach (var bond in alist)
            {
                if (persisted != string.Empty)
                {
                    persisted += ",";
                }

                persisted += $"elt:{bond.ToLine()}";
            }

            return persisted = "{" + persisted + "}";
        }

        /// <summary>
        /// Gives {expression,restriction}. An undefined restriction is still written, as {}, which
        /// reads back as empty ranges.
        /// </summary>
        public static string ToLine(this AtomRestriction arestr)
        {
            var persisted = arestr.Element.ToDaylightSMILES(); //because it can hold wild cards not just {C..Br}
            persisted += $",{arestr.Restriction.ToLine()}";

            return "{" + persisted + "}";
        }

        public static string ToLine(this BondRestriction brestr)
        {
            var persisted = brestr.Element.DayligthSmilesBond(false);
            persisted += $",{brestr.Restriction.ToLine()}";

            return "{" + persisted + "}";
        }

        /// <summary>
        /// Writes in: before !in:, e.g. InRange 6 and NotInRange 3 to 4 give {in:{6},!in:{[3..4]}}.
        /// The order matters because the reader treats an in: that directly follows '!' as a
        /// missing in: block.
        /// </summary>
        public static string ToLine(this Restriction<int> restriction)
        {
            if (!restriction.Defined())
                return "{}";

            var persisted = string.Empty;
            if (!restriction.InRange.Empty())
            {
                persisted = $@"in:{restriction.InRange.ToLine()}";
            }

            if (!restriction.NotInRange.Empty())
            {
                if (persisted != string.Empty)
                    persisted += ",";
                persisted += $@"!in:{restriction.NotInRange.ToLine()}";
            }

            return "{" + persisted + "}";
        }

        /// <summary>
        /// Joins the ranges inside braces, e.g. {6,[8..10],[12..]}. An empty set gives an empty
        /// string.
        /// </summary>
        public static string ToLine(this Ranges<int> ranges)
        {
            if (ranges.Empty()) return "";

            var persisted = string.Empty;
            foreach (var range in ranges)
            {
                if (persisted != string.Empty)
                {
                    persisted += ",";
                }

                persisted += range.ToLine();
            }

            return "{" + persisted + "}";
        }

        /// <summary>
        /// Each of the three output forms is one that IntRange parses back, and an invalid range is
        /// dropped as an empty string.
        /// </summary>
        public static string ToLine(this Range<int> range)
        {
            if (!range.IsValid())
                return "";

            if (range.Minimum == range.Maximum) //single value
            {
                return range.Minimum.ToString();
            }

            // IntRange turns [3..] back into 3 to int.MaxValue, so this form round-trips.
            if (range.Maximum == int.MaxValue) //endless
            {
                return $@"[{range.Minimum}..]";
            }

            return $@"[{range.Minimum}..{range.Maximum}]";
        }

        /// <summary>
        /// Starts from a default CyclesSearch and overwrites only the properties whose named block
        /// is found, so a line that names only some properties is accepted. Names are matched
        /// ordinally and case-sensitively, so a search for atoms: does not hit commonAtoms: or
        /// strictAtoms:.
        /// </summary>
        public static CyclesSearch ToCycleSearch(this string linenotation)
        {
            var cycSearch = new CyclesSearch();
            var proInfo = cycSearch.GetType().GetProperties();

            foreach (var property in proInfo)
            {
                var attr = property.GetCustomAttribute<PersitInfo>();
                if (attr == null)
                    continue;

                var block = linenotation.FirstBlock(attr.Name);
                if (block == string.Empty)
                    continue;

                if (attr.Restriction)
                {
                    var res = block.ToRestriction();
                    property.SetValue(cycSearch, res);
                }
                else if (attr.ElementContainer)
                {
                    dynamic val = null;

                    // The two lists are told apart by name: Atoms contains "atom" once lowered,
                    // and anything else is read as bonds.
                    if (property.Name.ToLower().Contains("atom"))
                    {
                        val = block.ToAtomRestriction();
                    }
                    else
                    {
                        val = block.ToBondRestriction();
                    }
                    property.SetValue(cycSearch, val);
                }
                else
                {
                    // Any remaining property is taken as a bool, and a block that does not parse,
                    // e.g. {yes}, sets false.
                    var v = block.RemoveEnclosing();
                    dynamic val = false;
                    if (bool.TryParse(v, out bool b))
                        val = b;
                    property.SetValue(cycSearch, val);
                }



            }

            return cycSearch;
        }

        private static System.Collections.Generic.List<AtomRestriction> ToAtomRestriction(this string elementString)
        {
            var elts = new System.Collections.Generic.List<AtomRestriction>();

            var blocks = elementString.ToBlock("elt");

            // For a block such as {[N+],{in:{1}}}, the first alternative takes a leading bracket
            // expression together with its comma as one piece, so commas inside the brackets cause
            // no split. Captured separators stay in the Split output, so joining every piece after
            // the first restores the restriction text.
            var regex = new Regex(@"(\[.+?],)|(,)");

            foreach (var b in blocks)
            {
                var wline = regex.Split(b.RemoveEnclosing()).Where(x => x != string.Empty);
                var atype = wline.First();
                // A bracket expression arrives with its comma attached, so the comma is trimmed. A
                // plain expression such as C arrives alone, and its comma goes into the rest as
                // ,{in:{1}}, which ToRestriction still finds by block name.
                if (atype.EndsWith(","))
                    atype = atype.Remove(atype.Length - 1);

                var exprNode = new Smart.SearchNodes.ExpressionNode(atype);

                var rline = string.Concat(wline.Skip(1));
                var res = rline.ToRestriction();

                elts.Add(new AtomRestriction(exprNode, res));
            }

            return elts;
        }

        private static System.Collections.Generic.List<BondRestriction> ToBondRestriction(this string elementString)
        {
            var elts = new System.Collections.Generic.List<BondRestriction>();

            var blocks = elementString.ToBlock("elt");

            var regex = new Regex(@"(\[.+?],)|(,)");

            foreach (var b in blocks)
            {
                // Uses the same split as the atom case but keeps empty pieces and does no
                // trimming, so the first piece is taken directly as the bond symbol.
                var wline = regex.Split(b.RemoveEnclosing());
                var btype = wline.First();
                var type = btype.FromDylightString();

                var rline = string.Concat(wline.Skip(1));
                var res = rline.ToRestriction();

                elts.Add(new BondRestriction(type, res));
            }

            return elts;
        }

        /// <summary>
        /// Reads the in: and !in: blocks independently. A missing block yields an empty string,
        /// which splits into one empty item that IntRange skips, so that range set stays empty.
        /// </summary>
        private static Restriction<int> ToRestriction(this string rangeString)
        {
            // Passing "!" makes FirstBlock return nothing when the first in: it finds is the tail
            // of !in:. For example, {!in:{2}} has no in: block.
            var first = rangeString.FirstBlock("in", "!");
            var inRangeSeq = first.RemoveEnclosing().Split(',');

            var second = rangeString.FirstBlock("!in");
            var notInRangeSeq = second.RemoveEnclosing().Split(',');

            var inRange = IntRange(inRangeSeq);
            var notInRange = IntRange(notInRangeSeq);

            return new Restriction<int>(inRange, notInRange);
        }

        /// <summary>
        /// Strips exactly one outer brace pair, and only when both ends carry one.
        /// </summary>
        private static string RemoveEnclosing(this string line)
        {
            if (line != string.Empty && line.StartsWith(@"{") && line.EndsWith(@"}"))
                return line.Substring(1, line.Length - 2);

            return line;
        }

        /// <summary>
        /// Each item is either an integer, added as a single value, or a bracketed range split on
        /// '.' and '-' with empty pieces dropped. For example, [8..10] gives 8 and 10, while [3..]
        /// gives only 3, so the upper bound stays int.MaxValue. Items matching neither form, or
        /// whose lower bound does not parse, are skipped.
        /// </summary>
        private static Ranges<int> IntRange(System.Collections.Generic.IEnumerable<string> rsequence)
        {
            var ranges = new Ranges<int>();
            foreach (var range in rsequence)
            {
                if (int.TryParse(range, out int val))
                {
                    ranges.AddScallar(val);
                }
                else
                {
                    if (range.StartsWith("[") && range.EndsWith("]"))
                    {
                        var to = int.MaxValue;
                        var r1 = range.Substring(1, range.Length - 2);

                        var stverr = r1.Split(new[] { '.', '-' }, StringSplitOptions.RemoveEmptyEntries);
                        var sl = stverr.ToList();
                        if (sl.Count < 1 || !int.TryParse(sl.First(), out val))
                            continue;

                        if (sl.Count == 2)
                            int.TryParse(sl.Last(), out to);
                        ranges.AddRange(val, to);

                    }
                }
            }

            return ranges;
        }

        /// <summary>
        /// Collects every blockName: block in order. Each FindBlock call moves searchPos to the
        /// closing brace of the block it found, so the next search starts after it, and the loop
        /// ends at the first miss.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<string> ToBlock(this string linenotation, string blockName)
        {
            var result = new System.Collections.Generic.List<string>();
            var searchPos = 0;
            var block = string.Empty;
            do
            {
                block = linenotation.FindBlock(blockName, "", ref searchPos);
                if (block != string.Empty)
                    result.Add(block);
            }
            while (block != string.Empty);

            return result;
        }

        private static string FirstBlock(this string linenotation, string blockName, string excludePreSymbol = "")
        {
            var searchPos = 0;
            return linenotation.FindBlock(blockName, excludePreSymbol, ref searchPos);
        }

        /// <summary>
        /// Finds name: from startpos, then the next '{' and its matching '}' by tracking nesting
        /// depth, and returns the block with its braces. For example, looking up cycleSize in
        /// ...cycleSize:{in:{6}}... returns {in:{6}}.
        /// </summary>
        private static string FindBlock(this string linenotation, string blockName, string excludePreSymbol, ref int startpos)
        {
            var name = blockName + ":";
            var at = linenotation.IndexOf(name, startpos, StringComparison.Ordinal);

            // With an exclusion prefix, a hit that sits right after that prefix belongs to a
            // different block name and is rejected.
            if (excludePreSymbol != "")
            {
                var exPos = linenotation.IndexOf(excludePreSymbol + blockName + ":", startpos, StringComparison.Ordinal);
                if (exPos + excludePreSymbol.Length == at) //ensure proper restriction block
                {
                    return string.Empty;
                }
            }

            if (at == -1) return string.Empty;

            var begin = linenotation.IndexOf("{", at, StringComparison.Ordinal);
            if (begin == -1) return string.Empty;

            int op = 0;

            var end = begin;
            for (end = begin; end < linenotation.Length; end++)
            {
                if (linenotation[end] == '{') op++;
                if (linenotation[end] == '}') op--;

                if (op == 0)
                {
                    break;
                }
            }

            if (end == begin) return string.Empty;

            startpos = end;
            return linenotation.Substring(begin, end - begin + 1);
        }
    }
}
