/*
 * Describes a directed bond marker that is read from brace groups such as {>-1} and can be matched
 * against another marker. Parse reads one brace group with a regular expression and adds one RBond
 * for each direction and mark it lists. ParseFromString applies Parse to consecutive groups in a
 * SMILES-like string, and ToSMILES writes a single marker back.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using RENDALOR.MolGraph.Declarations.Exceptions;
using RENDALOR.MolGraph.Declarations.Extesions;
using RENDALOR.MolGraph.Declarations.Parsable;
using System.Linq;
using System.Text.RegularExpressions;

namespace RENDALOR.MolGraph.Declarations.Search
{    
    public struct RBond
    {
        // Input param
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly BondType _bond;
        public BondType Bond { get => _bond; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly byte _mark;
        public byte Mark { get => _mark; }

        /// <summary>
        /// The only mutable field; a passive bond never matches under CanMatch.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool _passiveBonding;
        public bool PassiveBonding
        {
            get => _passiveBonding;
            set => _passiveBonding = value;
        }

        public readonly BindingDirection Direction;

        public RBond(BondType bond, BindingDirection direction, byte mark = 0)
            : this()
        {
            _bond = bond;
            _mark = mark;
            Direction = direction;
        }

        #region ISmartParsable
        public string ToSMILES()
        {
            return '{' + ToString() + '}';
        }

        /// <summary>
        /// Writes the direction, the bond symbol, then the mark, with % before marks of 10 or more:
        /// Left with mark 12 prints '&gt;', the bond symbol and '%12'. A mark of 0 is omitted.
        /// </summary>
        public override string ToString()
        {
            return Direction.ToSMILES() +
                   Bond.SmilesBond(false, SMILESNotationType.OasisSMILES) +
                   (Mark == 0 ? "" : ((Mark >= 10 ? "%" : "") + Mark));
        }
        #endregion ISmartParsable

        /// <summary>
        /// Two markers pair when this one is not passive, their directions differ, their bond types
        /// match, and their marks agree or either mark is 0.
        /// </summary>
        public bool CanMatch(RBond other, bool cyclic)
        {
            return !_passiveBonding && (Direction != other.Direction) && Bond.CanMatch(cyclic, other.Bond, true) && (Mark == 0 || other.Mark == 0 || Mark == other.Mark);
        }
        
        #region ISmaLinkParsable
        /// <summary>
        /// True when the whole string is one valid brace group; the parsed bonds are thrown away.
        /// </summary>
        public static bool ValidBondsQualifier(string key)
        {
            List<RBond> bondMarkers = new List<RBond>();
            return Parse(key, bondMarkers);
        }

        private static bool Parse(string key, ICollection<RBond> bondMarkers)
        {
            if (key == string.Empty)
                return false;
            // One or two directions, one bond symbol, then optional marks: single digits 1-9, or %
            // followed by at least two digits.
            var pattern = @"^\{(?<direction>[><]){1,2}(?<bond>[-=#*~/\\&])((?<mark>[1-9]|%[1-9][0-9]+)+)?}$";
            var regex = new Regex(pattern);
            var m = regex.Match(key);

            if (!m.Success)
                return false;  // Not conversion notation    
            
            var bondSymbol = m.Groups["bond"].Captures[0].Value;            
            BondType bondType;
            bondSymbol.Parse(0, false, out bondType);

            // Has at least one slot, so an unmarked group still yields one bond per direction with
            // mark 0. For {><=1%12} the marks are 1 and 12 and the directions are Left and Right,
            // giving four bonds; a % mark above 255 makes byte.Parse throw OverflowException.
            byte[] markers = new byte[System.Math.Max(m.Groups["mark"].Captures.Count, 1)];
            int markerPos = 0;
            foreach (var mCapture in m.Groups["mark"].Captures)
            {
                var capture = ((Capture)mCapture).Value;
                var atMark = capture[0] == '%' ? ((Capture)mCapture).Value.Remove(0, 1) : ((Capture)mCapture).Value;
                var aMarker = byte.Parse(atMark);
                markers[markerPos++] = aMarker;
            }
            if (m.Groups["mark"].Captures.Count == 0)
                markers[0] = 0;
            var dirStr = m.Groups["direction"].Captures;
            foreach (var dir in dirStr)
            {
                var dirValue = ((Capture)dir).Value;
                if (!BindDirectionString.FromString(dirValue, out var direction))
                    throw new ArgumentException();
                foreach (var aMarker in markers)
                {
                    bondMarkers.Add(new RBond(bondType, direction, aMarker));
                }
            }
            return true;
        }

        /// <summary>
        /// Reads consecutive brace groups starting at position and advances position past each one
        /// parsed. It stops at the first character that is not '{' or at the first group that is
        /// not a bond marker, leaving position on it; a '{' with no closing '}' throws. From
        /// {&gt;-}{&lt;=}C at 0 it returns two bonds and leaves position at 8.
        /// </summary>
        public static List<RBond> ParseFromString(string smiles, ref int position)
        {
            List<RBond> result = new List<RBond>();

            while (true)
            {
                string option;
                if (position < smiles.Length && smiles[position] == '{')
                {
                    option = SmartString.ParseOption(smiles, position);
                    if (option == "")
                        throw new SmartParseException(smiles, "Missing pair of {", position);
                    if (!Parse(option, result))
                        break;
                    position += option.Length;
                }
                else
                    break;
            }
            return result;            
        }
        #endregion
    }
}
