using System;
using System.Text.RegularExpressions;

namespace RENDALOR.Tools.IDNumbers
{
    /// <summary>
    /// A CAS registry number, held as the integer of its digits (7732-18-5 is 7732185); 0 is no number.
    /// </summary>
    [Serializable]
    public struct CasNumber : IComparable<CasNumber>
    {
        private static readonly Regex CasPattern = new Regex(@"^(\d{2,7})-?(\d{2})-?(\d)$");

        /// <summary>
        /// No CAS number.
        /// </summary>
        public static readonly CasNumber NoCas = new CasNumber(0);

        private readonly int _value;

        private CasNumber(int value)
        {
            _value = value;
        }

        /// <summary>
        /// The digits of the number as an integer.
        /// </summary>
        public int Value => _value;

        public static explicit operator int(CasNumber cas)
        {
            return cas._value;
        }

        public static explicit operator CasNumber(int value)
        {
            return new CasNumber(value);
        }

        /// <summary>
        /// Reads a CAS number written with or without its dashes ("7732-18-5", "7732185") and checks its check digit:
        /// the last digit is the sum of the other digits, each times its place counted from the right, modulo 10.
        /// </summary>
        public static bool TryParse(string text, out int value)
        {
            value = 0;
            if (text == null)
                return false;
            var match = CasPattern.Match(text.Trim());
            if (!match.Success)
                return false;
            var digits = match.Groups[1].Value + match.Groups[2].Value;
            int sum = 0;
            for (int i = 0; i < digits.Length; i++)
                sum += (digits.Length - i) * (digits[i] - '0');
            if (sum % 10 != match.Groups[3].Value[0] - '0')
                return false;
            return int.TryParse(digits + match.Groups[3].Value, out value);
        }

        /// <summary>
        /// The number in its written form, 7732-18-5.
        /// </summary>
        public override string ToString()
        {
            var digits = _value.ToString();
            if (digits.Length < 4)
                return digits;
            return digits.Substring(0, digits.Length - 3) + "-" + digits.Substring(digits.Length - 3, 2) + "-" + digits.Substring(digits.Length - 1);
        }

        public int CompareTo(CasNumber other)
        {
            return _value.CompareTo(other._value);
        }
    }
}
