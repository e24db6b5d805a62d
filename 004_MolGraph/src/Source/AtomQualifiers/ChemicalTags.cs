using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.Parsable;
using RENDALOR.MolGraph.Declarations.Search;

using RENDALOR.MolGraph.Smart.SmartPropertyDefinitions;

namespace RENDALOR.MolGraph.Smart
{
    /// <summary>
    /// Convenient-Node-Tag, this node tag can be extended for custom usage of the search.
    /// </summary>
    /// <remarks>
    /// This is supposed to be a base class for some more complex tags
    /// </remarks>
    internal class FragmentNode : SearchNodes.PropNode
    {
        /// <summary>
        /// The base class always gets Interpret. This stored value only decides lower-case aromatic
        /// symbols when the fragment text is built.
        /// </summary>
        private readonly SmartAtomAromacity _interptetAro;


        /// <summary>
        /// Initializes a new instance of the <see cref="FragmentNode"/> class.
        /// <para><example>For initalizing as per fragment nodes required
        /// for the formation of daylight formatted fragments
        /// </example></para>
        /// </summary>
        /// <param name="atom">Atom for where fragment is applicable</param>
        /// <param name="prop">Properties specified for the fragment</param>
        /// <param name="interpret">Is the atom interpreted in particular nodefrom the smami strings, 
        /// depending on the state it wont interpret arimatic information</param>

        public FragmentNode(Declarations.IAtom atom, IEnumerable<Smart.SmartPropertyDefinitions.ISmartProperty> prop, SmartAtomAromacity interpret) :
            base(atom.Element, SmartAtomAromacity.Interpret)
        {

            ChemicalClass = atom.ChemicalClass;
            Aromatic = atom.Aromatic;
            this.Properties = new SmartPropertyBucket(prop);
            // This is a first estimate only. DaylightSMILESWithoutBonds recomputes the flag from
            // the text it actually renders.
            PutSelfBracket = ChemicalClass > 0 || prop.Any();
            _interptetAro = interpret;
        }

        /// <summary>
        /// <para>Get the daylight smiles fragment without cyclic/post-branched bonds</para>
        /// </summary>
        /// <returns>SMILES string without cyclic/post-branched bonds</returns>
        public override string DaylightSMILESWithoutBonds()
        {
            string prefix = Properties.GetPrefix();
            string suffix = Properties.GetSuffix();
            // Only a positive class is appended. Zero and negative classes leave no ":n" suffix.
            string cl = ChemicalClass > 0 ? $":{ChemicalClass}" : "";

            //Arimaticity lower only when in aromatic mode and otherwise not
            bool lower = Aromatic && _interptetAro != SmartAtomAromacity.DoNotInterpret;

            // This overwrites the constructor's estimate. Brackets appear only when a prefix, a
            // suffix or a class is actually produced, so properties that render to nothing give a
            // bare symbol.
            PutSelfBracket = (prefix != string.Empty || suffix != string.Empty) || cl != string.Empty;
            string cFull = prefix + Element.Symbol(lower) + suffix;

            // For example, carbon with class 3 and no properties gives "[C:3]". With no class and
            // no properties it gives "C", or "c" when aromatic in an interpreting mode.
            string cWithCL = cFull + cl;
            string final = PutSelfBracket ? "[" + cWithCL + "]" : cWithCL;
            return final;
        }

    }


    /// <summary>
    /// Contains a set of ranges representing possible bond counts
    /// </summary>
    /// <remarks>
    /// RepeatSet is used for smart seraches to see whether the atom repeater satisfy the range definition as per the SMARTS standard
    /// </remarks>
    [Serializable]
    public class RepeatSet : SortedSet<byte>
    {
        /// <summary>
        /// <para>Upper limit for the repeats</para>
        /// </summary>
        public const byte MaxRepeat = 254;

        /// <summary>
        /// The debugger display property for the property inspector window.
        /// </summary>
        [DebuggerDisplay("{DebuggerDisplay,nq}")]
        public string DebuggerDisplay
        {
            get
            {
                string s = ToString();
                return string.IsNullOrEmpty(s) ? "<empty>" : s;
            }
        }

        /// <summary>
        /// Adds an inclusive range of atom counts to the Repeatset
        /// </summary>
        /// <param name="min">The minimum possible number of allowed connections</param>
        /// <param name="max">The maximum possible number of allowed connections</param>
        public void AddRange(byte min, byte max)
        {
            // When min is greater than max, nothing is added and no error is raised.
            for (var i = min; i <= max; ++i)
            {
                // A byte never exceeds 255, so this guard catches exactly 255. Values below it in
                // the same call are already added when the exception is thrown.
                if (i > MaxRepeat) throw new ArgumentException("RepeatSet: out of range: " + i);
                Add(i);
            }
        }

        /// <summary>
        /// <para> Checks whether the range contains a particular connection repeat value</para>
        /// </summary>
        /// <param name="value">Byte value for the repeat</param>
        /// <returns> Whether the repeat range contains it</returns>
        public bool Contains(int value)
        {
            // In an unchecked context the cast keeps the low byte, so 256 is looked up as 0 and -1
            // as 255. Int arguments, such as those in ToString, bind to this overload.
            return base.Contains((byte)value);
        }

        /// <summary>
        /// Tries to parse a RepeatSet from a symbol
        /// </summary>
        /// <param name="str">The string to parse</param>
        /// <param name="aSet">Output Repeatset</param>
        /// <returns>True if successfully parsed</returns>
        public static bool TryParse(string str, out RepeatSet aSet)
        {
            // aSet is null only for null or empty input. On a later false return it holds a partly
            // filled set.
            aSet = null;
            if (string.IsNullOrEmpty(str)) return false;
            // Outer braces are optional, so "{2,4}" and "2,4" parse alike.
            str = SmartString.StripOuter(str, "{", "}");

            // Deal with the "all possible" [.] case first
            if (str == "..")
            {
                // ".." is accepted only as the whole string. As a comma token it splits into two
                // empty parts and fails below.
                aSet = new RepeatSet(true);
                return true;
            }

            // Here's where we deal with the standard cases
            var splits = str.Split(new char[] { ',' });
            // Tokens are comma-separated. An empty token, as in "1,,2", fails byte parsing and the
            // whole parse returns false.
            aSet = new RepeatSet(false);

            foreach (var token in splits)
            {
                // We can see *four* possibilities:
                // 
                // a)  No range separator means an exact set value
                // b)  Range separator in first position means open-ended
                //     less-than or equal to
                // c)  Range separator in last position means open-ended
                //     greater-than or equal to
                // d)  There is a fully defined range

                var pair = token.Split(new string[] { ".." }, StringSplitOptions.None);
                switch (pair.Length)
                {
                    case 1: // Case a)
                        byte bX;
                        // "255" is a valid byte, so it reaches AddRange and raises
                        // ArgumentException instead of giving a false return.
                        if (!byte.TryParse(pair[0], out bX)) return false;
                        aSet.AddRange(bX, bX);
                        break;
                    case 2:
                        byte bX2;

                        if (string.IsNullOrEmpty(pair[0]))
                        {
                            // case b)
                            if (!byte.TryParse(pair[1], out bX2))
                                return false;

                            // For example, "..5" yields 0 to 5.
                            aSet.AddRange(0, bX2);
                            break;
                        }
                        if (string.IsNullOrEmpty(pair[1]))
                        {
                            // case c)
                            if (!byte.TryParse(pair[0], out bX)) return false;
                            // For example, "3.." yields 3 to 254.
                            aSet.AddRange(bX, MaxRepeat);
                            break;
                        }
                        else
                        {
                            // case d)
                            if (!byte.TryParse(pair[0], out bX)
                                || !byte.TryParse(pair[1], out bX2)) return false;
                            // A reversed range such as "7..4" adds nothing but still counts as
                            // success.
                            aSet.AddRange(bX, bX2);
                        }
                        break;
                    // A token with two separators, such as "1..2..3", splits into three parts and
                    // is rejected.
                    default:
                        // more than one range separator
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Represents the number of available bonds as a standard SMARTS repeator string e.g. [2,4..7,9]
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // An empty set renders as an empty string, which DebuggerDisplay shows as "<empty>".
            if (Count == 0) return string.Empty;

            byte lastInSeq = Min;
            var elements = new List<string>();

            do
            {
                // Each pass emits one run of consecutive values and then jumps to the next present
                // value. For example, {2,4,5,6,7,9} renders "2,4..7,9", and 0 to 254 renders "..".
                var seqEnd = lastInSeq; // start a new sequence
                while (Contains(seqEnd + 1)) seqEnd++; // extend to end
                // form ranges in cases where seqEnd is significantly wide enough
                string lowerBound = lastInSeq > 0 ? lastInSeq.ToString() : ""; // don't print lower bound of 0
                // A run ending at MaxRepeat prints open-ended, so 3 to 254 renders "3..". Together
                // with the omitted 0 bound this round-trips through TryParse.
                string upperBound = seqEnd != MaxRepeat ? seqEnd.ToString() : ""; // don't print out MaxRepeat value as single numeral
                // Single values always print their number, even 0 or 254.
                string s = lastInSeq == seqEnd
                    ? lastInSeq.ToString()
                    : $"{lowerBound}..{upperBound}";
                // seqEnd + 1 is at most 255 and never in the set, so the run scan stops and the
                // outer loop ends once past Max.
                elements.Add(s);

                // advance next sequence
                lastInSeq = seqEnd = (byte)(seqEnd + 1);
                while (lastInSeq < Max && !Contains(lastInSeq)) lastInSeq++;
            } while (lastInSeq <= Max);

            return string.Join(",", elements.ToArray());
        }

        /// <summary>
        /// Returns true if all possible counts are satisfied
        /// </summary>
        public bool AllPossible { get { return Count == MaxRepeat + 1; } }

        /// <summary>
        /// Initializes a new instance of the <see cref="RepeatSet"/> class.
        /// </summary>
        /// <param name="allPosible">Boolean to check whether the repeat contain all possible values</param>
        public RepeatSet(bool allPosible)
        {
            // "All possible" means every value from 0 to MaxRepeat, which is 255 entries.
            if (allPosible) AddRange(0, MaxRepeat);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RepeatSet"/> class.
        /// </summary>
        /// <param name="other">Previous RepeatSet to be copied</param>
        public RepeatSet(RepeatSet other)
        {
            // This copies the values of other into a new set.
            UnionWith(other);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RepeatSet"/> class.
        /// </summary>
        /// <param name="setString">SMILES repear syntax as a string to be parser to this object</param>
        /// <exception cref="SmartParseException">Failed to parse</exception>
        public RepeatSet(string setString)
        {
            RepeatSet other;
            // Syntax errors become SmartParseException. An ArgumentException from a value of 255
            // passes through unchanged.
            if (TryParse(setString, out other)) UnionWith(other);
            else throw new Declarations.Exceptions.SmartParseException(setString, "Invalid set string", -1);
        }

        /// <summary>
        /// <para>Check whether the number of connection falls in the expressed repeat
        /// or the repeat range is not set</para>
        /// </summary>
        /// <param name="number">Number connections the atom has </param>
        public bool Satisfied(int number)
        {
            // An empty set accepts any positive count but rejects 0 and negatives. A non-empty set
            // checks membership through the int overload.
            return (Count == 0 && number > 0) || (Count > 0 && Contains(number));
        }

        #region SERIALIZATION

        /// <summary>
        /// Initializes a new instance of the <see cref="RepeatSet"/> class.
        /// </summary>
        /// <param name="info">Placeholder for serialized information</param>
        /// <param name="context">Streaming context</param>
        protected RepeatSet(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }

        #endregion
    }

}
