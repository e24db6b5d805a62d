/*
 * Keeps three qualifier lookups: the base entries for plain parsing, a dictionary keyed by
 * upper-cased Oasis key for qualifiers written in braces, and a list of qualifiers that parse
 * their own text. Add sorts each qualifier into them by its capabilities. Parse picks the plain
 * path or the brace path from the character at fromPos and the bypass flag.
 */
using RENDALOR.MolGraph.Declarations.Parsable;
using RENDALOR.MolGraph.Declarations.Parsable.ParseLibrary;
using System;
using System.Collections.Generic;
using RENDALOR.MolGraph.Declarations.Extesions;

namespace RENDALOR.MolGraph.SMILES.Parsable.ParseLibrary
{
    public class QualifierLibrary : EntryLibrary<IQualifierParsable>
    {
        /// <summary>
        /// Keys are stored upper-cased, so brace lookups ignore case.
        /// </summary>
        private readonly Dictionary<string, IQualifierParsable> _entryByHash;
        private readonly List<IQualifierParsable> _selfParsing; 

        public QualifierLibrary() : base(false)
        {
            _entryByHash = new Dictionary<string, IQualifierParsable>();
            _selfParsing = new List<IQualifierParsable>();
        }

        public QualifierLibrary(Func<IEnumerable<IQualifierParsable>> data) : this()
        {
            var collection = data();
            foreach (var parsable in collection)
            {
                Add(parsable);
            }
        }

        /// <summary>
        /// Qualifiers that parse themselves go only into the list. Others go into the base entries
        /// if they allow normal parsing and into the Oasis dictionary if they allow Oasis parsing,
        /// possibly both. The method returns true in every case.
        /// </summary>
        public bool Add(IQualifierParsable value)
        {
            if (!value.AllowToParseSelf())
            {
                if (value.ParseCapabilities.HasFlag(ParsableQualifierCapabilities.NormalParse))
                {
                    base.Add(value);
                }
                if (value.ParseCapabilities.HasFlag(ParsableQualifierCapabilities.OasisParse))
                {
                    // An empty Oasis key is skipped. When two qualifiers share a key apart from
                    // case, the first one added keeps it, so load order decides.
                    if (value.OasisKey != string.Empty 
                        && !_entryByHash.ContainsKey(value.OasisKey.ToUpper()))
                    {
                        _entryByHash.Add(value.OasisKey.ToUpper(), value);
                    }
                }

                return true;
            }

            if (value.AllowToParseSelf())
            {
                _selfParsing.Add(value);
            }
            return true;
        }

        public override bool Parse(string sequence, int fromPos, out int parsedLength, out IQualifierParsable entry,
            bool bypassDaylightQualifiers = false)
        {
            parsedLength = 0;
            entry = null;

            // The plain path is taken unless bypass is set or a '{' stands at fromPos; a '{' at
            // position 0 still takes the plain path.
            if (!bypassDaylightQualifiers && (fromPos == 0 || !sequence[fromPos].Equals('{')))
            {
                if (base.Parse(sequence, fromPos, out parsedLength, out entry, false))
                {
                    return true;
                }

                string rest = sequence.Substring(fromPos);
                // Each self-parser gets the whole rest of the string. The first one that allows
                // normal parsing and accepts wins and reports its own consumed length.
                foreach (var parsable in _selfParsing)
                {
                    IStringParsable parsableAlt;
                    if (parsable.ParseCapabilities.HasFlag(ParsableQualifierCapabilities.NormalParse)
                        && parsable.Parse(rest, out parsedLength, out parsableAlt))
                    {
                        entry = parsableAlt as IQualifierParsable;
                        return true;
                    }
                }

                return false;
            }

            // This is the brace path. With bypass set, the character at fromPos is skipped as the
            // opening brace whatever it is. A closing brace is required, with at least one
            // character between the two.
            int collectionEnd = sequence.IndexOf('}', fromPos);
            if (collectionEnd > fromPos + 1)
            {
                var key = sequence.Substring(fromPos + 1, collectionEnd - fromPos - 1);

                if (_entryByHash.TryGetValue(key.ToUpper(), out entry))
                {
                    // The length covers both braces: "{AB}" starting at position 5 has its '}' at
                    // 8, giving key "AB" and length 8 - 5 + 1 = 4.
                    parsedLength = collectionEnd - fromPos + 1;
                    return true;
                }
                foreach (var parsable in _selfParsing)
                {
                    if (parsable.ParseCapabilities.HasFlag(ParsableQualifierCapabilities.OasisParse))
                    {
                        IStringParsable parsableAlt;
                        if (parsable.Parse(key, out parsedLength, out parsableAlt))
                        {
                            // A self-parser must consume the whole key, and the two braces are
                            // then added to its length.
                            if (parsedLength == key.Length)
                            {
                                entry = parsableAlt as IQualifierParsable;
                                parsedLength += 2;
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Consults only the Oasis dictionary, ignoring case; Substring throws if the window runs
        /// past the end.
        /// </summary>
        public override bool ParseExact(string sequence, int fromPos, int length, out IQualifierParsable entry)
        {
            string seqValue = sequence.Substring(fromPos, length).ToUpper();
            if (_entryByHash.ContainsKey(seqValue))
            {
                entry = _entryByHash[seqValue];
                return true;
            }
            entry = null;
            return false;
        }
    }
}
