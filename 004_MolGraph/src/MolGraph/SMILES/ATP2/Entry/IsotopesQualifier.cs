/*
 * Isotope label qualifier written as LBL followed by a number. The public constructor builds a
 * prototype used for parsing, Parse creates labelled instances, and Accept copies the label into
 * the atom's Isotope.
 */
using RENDALOR.MolGraph.Declarations.AtomQualifiers;
using System.Text.RegularExpressions;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.Parsable;

namespace RENDALOR.MolGraph.SMILES.Parsable.Entry
{
    public class IsotopesQualifier : BaseQualifier, IQualifierParsable
    {
        public int Label { get; internal set; }
        public string OasisKey { get; }
        public string DaylightKey { get; }
        private readonly Regex _regex = new Regex(@"\G(LBL)([0-9]{1,4})");

        internal IsotopesQualifier(int lbl)
            : base("LBL" + lbl, lbl)
        {
            Label = lbl;
            _parsecapabilites &= ParsableQualifierCapabilities.VALENCY_USER;
        }
        public IsotopesQualifier(string key) : base(key, 1)
        {
            Label = 1;
            OasisKey = key;
            DaylightKey = string.Empty;
            _parsecapabilites &= ParsableQualifierCapabilities.VALENCY_USER;
        }

        public override bool Parse(string key, out int parsedLength, out IStringParsable entry)
        {
            // The input is uppercased first, so "lbl7" matches as well as "LBL7"; the match must
            // start at the beginning of the input.
            string upkey = key.ToUpper();
            var ma = _regex.Match(upkey);
            if (ma.Success)
            {
                if(int.TryParse(ma.Groups[2].Value, out var isotope))
                {
                    // Leading zeros are accepted: "LBL0012" gives label 12 and a length of 7,
                    // while the new entry's key becomes "LBL12".
                    parsedLength = ma.Length;
                    entry = new IsotopesQualifier(isotope);
                    return true;
                }
            }
            parsedLength = 0;
            entry = null;
            return false;
        }
        public bool BasicQualifier(out System.Type qualifierType)
        {
            qualifierType = typeof(RENDALOR.MolGraph.Declarations.AtomQualifiers.Isotope);
            return true;
        }
        public bool AllowToParseSelf()
        {
            return true;
        }
        public override bool Accept(IEditAtom value)
        {
            // Parsed labels have at most four digits, so they fit in a short.
            value.Isotope = (short)Label;
            return true;
        }
    }
}
