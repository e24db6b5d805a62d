/*
 * Chemical class qualifier written as a colon followed by a number. The parameterless instance is
 * a parser prototype that holds a regex; Parse produces numbered instances, and Accept stores the
 * number on an Atom.
 */
using System.Text.RegularExpressions;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.Parsable;

namespace RENDALOR.MolGraph.SMILES.Parsable.Entry
{
    /// <summary>
    /// represents diferent entries for chemical qualifier
    /// </summary>
    public class ChemicalClass : BaseQualifier, IQualifierParsable
    {
        private readonly Regex _regex;

        public int Class { get; }
        public string OasisKey { get; }
        public string DaylightKey { get; }

        public bool AllowToParseSelf() { return true; }

        public ChemicalClass(int cClass) : base(":" + cClass, cClass)
        {
            Class = cClass;
            _parsecapabilites &= ParsableQualifierCapabilities.CANNOT_PARSE;
        }
        public ChemicalClass() : base(":::", 1000)
        {
            // \G anchors the match at the start of the input, and at most four digits are taken:
            // ":12345" yields class 1234 with a parsed length of 5.
            _regex = new Regex(@"\G(:)([0-9]{1,4})");
            Class = 0;
            OasisKey = ":";
            DaylightKey = ":";
        }
        public override bool Parse(string key, out int parsedLength, out IStringParsable entry)
        {
            var ma = _regex.Match(key);
            if (ma.Success)
            {
                if (int.TryParse(ma.Groups[2].Value, out var chemClass))
                {
                    parsedLength = ma.Length;
                    entry = new ChemicalClass(chemClass);
                    return true;
                }
            }
            parsedLength = 0;
            entry = null;
            return false;
        }
        public override bool Accept(IEditAtom value)
        {

            // Only an Atom can hold the class; any other IEditAtom is left untouched and false is
            // returned.
            if (!(value is  Atom atom)) return false;
            atom.ChemicalClass = (short)Class;
            return true;
        }
    }
}
