/*
 * Represents a SMARTS charge such as "+", "--" or "+2" and matches it against the atom's charge
 * taken as an integer. It has no key: CanParse and ParseOverride look for a leading sign, and
 * ToString writes the sign form back.
 */
using RENDALOR.MolGraph.Declarations.Parsable;
using System.Text;
using System;
using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.Smart
{
    namespace SmartPropertyDefinitions
    {
        namespace Properties
        {
            /// <summary>
            /// Charge Property (Detection of defined charge value)
            /// </summary>
            /// <seealso cref="SmartProperty" />
            public class SP_Charge : SmartProperty
            {
                protected override bool CanMatchOverride(IAtom other)
                {
                    return (int)other.Charge == Value;
                }
                public override bool CanParse(string input)
                {
                    if (input.StartsWith("!"))
                    {
                        if (input.Length == 1)
                        {
                            return false;
                        }
                        input = input.Substring(1);
                    }
                    return input.StartsWith("+") || input.StartsWith("-");
                }

                /// <summary>
                /// The first sign counts as 1, each repeat of the same sign adds 1, and any digits
                /// that follow replace that count. Examples: "+++" gives 3 over three characters,
                /// "-2" gives -2 over two, and "++2" gives 2 over three. A different sign stops the
                /// count. It never returns FallbackToDefault, so DefaultValue is not used.
                /// </summary>
                public override bool ParseOverride(string input, out int value, out int position)
                {
                    value = 1;
                    position = 0;
                    int sign = input.StartsWith("+") ? + 1 : -1;
                    while (input.Length > value)
                    {
                        if (input[value] != (sign == 1 ? '+' : '-'))
                        {
                            break;
                        }
                        value++;
                    }
                    position = value;
                    string numeric = SmartString.ParseNumeric(input.Substring(position));
                    if (numeric != "")
                    {
                        value = int.Parse(numeric);
                        position += numeric.Length;
                    }
                    if (sign == -1)
                    {
                        value *= -1;
                    }
                    return true;
                }
                /// <summary>
                /// Zero prints as "+0", and a magnitude of 1 drops the digit: -1 gives "-" and 3
                /// gives "+3". The zero case adds '!' from IsNegated alone; the others add it only
                /// when CanBeNegated is also set.
                /// </summary>
                public override string ToString()
                {
                    if (Value == 0)
                    {
                        return IsNegated ? "!+0" : "+0";
                    }
                    StringBuilder builder = new StringBuilder();
                    builder.Append(CanBeNegated && IsNegated ? "!" : "");
                    builder.Append(Value > 0 ? "+" : "-");
                    int absValue = System.Math.Abs(Value);
                    if (absValue != 1)
                    {
                        builder.Append(absValue.ToString());
                    }
                    return builder.ToString();
                }

                public override object Clone()
                {
                    // Copies Key, Value and IsNegated.
                    return new SP_Charge() { Key = Key, Value = Value, IsNegated = IsNegated };
                }
                public SP_Charge() : base(null, SmartPropertyFormat.Pair)
                {
                    Category = SmartPropertyCategory.Charge;
                }

                /// <summary>
                /// Returns a property only for atoms whose charge is not Charges.None, storing the
                /// charge as its integer value.
                /// </summary>
                public override ISmartProperty Determine(IConnectedAtom atom)
                {
                    if (atom.Charge != Declarations.AtomQualifiers.Charges.None)
                        return new SP_Charge() { Value = (int)atom.Charge };
                    return new NoDefinedProperty();
                }
            }
        }
    }
}
