/*
 * Base class for one SMARTS atom property. It parses a token made of an optional '!', the Key and
 * a number, and stores the result in Value and IsNegated. It then tests that value against an atom
 * and prints it again through Format.Apply. Parse handles the prefix and the key and hands the
 * rest to ParseOverride, which subclasses replace for other syntaxes. CanMatch likewise wraps the
 * subclass test CanMatchOverride with negation, while Determine and Clone let subclasses build a
 * property from an existing atom or copy one.
 */
using RENDALOR.MolGraph.Declarations;
using System;

namespace RENDALOR.MolGraph.Smart
{
    namespace SmartPropertyDefinitions
    {
        public abstract class SmartProperty : ISmartProperty, ICloneable
        {
            private bool _invert = false;
            /// <summary>
            /// Value of property to signalize that a value is permitted but not specified
            /// </summary>
            public static readonly int FallbackToDefault = Int32.MinValue;
            /// <summary>
            /// Marks a value as absent. The bucket returns it for missing categories and removes a
            /// property when it is set to this value.
            /// </summary>
            public static readonly int Undefined = Int32.MaxValue;
            protected abstract bool CanMatchOverride(IAtom other);
            protected int ValueField;

            public SmartPropertyFormat Format { get; private set; }
            public SmartPropertyCategory Category { get; protected set; }
            public SmartPropertyAlignment Alignment { get; protected set; }

            /// <summary>
            /// Reports the number of consumed characters in position. Example with Key "e" and
            /// input "!e2": '!' gives 1, the key gives 2 and the digit gives 3, so Value becomes 2
            /// and IsNegated true. A lone "!" or a missing key fails, and IsNegated and Value are
            /// written only on success.
            /// </summary>
            public bool Parse(string input, out int position)
            {
                position = 0;
                bool invert = false;
                if (input.StartsWith("!"))
                {
                    if (input.Length == 1)
                    {
                        return false;
                    }
                    input = input.Substring(1);
                    invert = true;
                    position++;
                }

                // A null Key or the Value format skips the key check, so parsing starts right at
                // the value.
                if (Key != null && Format != SmartPropertyFormat.Value)
                {
                    if (!input.StartsWith(Key))
                    {
                        return false;
                    }
                    input = input.Substring(Key.Length);
                    position += Key.Length;
                }
                if (ParseOverride(input, out var value, out int count))
                {
                    IsNegated = invert;
                    // With the default ParseOverride, a bare key such as "e" leaves value at
                    // FallbackToDefault and so stores DefaultValue, which the constructor sets to
                    // 1.
                    Value = value != FallbackToDefault ? value : DefaultValue;
                    position += count;
                    return true;
                }

                return false;
            }

            public bool IsNegated { get => _invert; set => _invert = value; }
            public bool CanBeNegated { get; set; }
            public string Key { get; set; }



            /// <summary>
            /// Strips one leading '!' and tests only whether the Key follows. The value part is not
            /// checked here.
            /// </summary>
            public virtual bool CanParse(string input)
            {
                if (input.StartsWith("!"))
                {
                    if (input.Length == 1)
                    {
                        return false;
                    }
                    input = input.Substring(1);
                }
                return input.StartsWith(Key);
            }

            /// <summary>
            /// Compares current property against atom.
            /// </summary>
            /// <param name="other">The other.</param>
            /// <returns></returns>
            public bool CanMatch(IAtom other)
            {
                bool match = CanMatchOverride(other);
                // A negated property reports the opposite of the subclass test.
                return IsNegated ? !match : match;
            }

            public virtual int Value { get => ValueField; set => ValueField = value; }
            public int DefaultValue { get; protected set; }

            /// <summary>
            /// Always succeeds. The text returned by SmartString.ParseNumeric is parsed as the
            /// value and its length is counted as consumed. An empty result leaves
            /// FallbackToDefault with zero characters consumed.
            /// </summary>
            public virtual bool ParseOverride(string input, out int value, out int position)
            {
                value = FallbackToDefault;
                position = 0;
                string remaining = Declarations.Parsable.SmartString.ParseNumeric(input);
                if (remaining != "")
                {
                    value = int.Parse(remaining);
                    position = remaining.Length;
                }
                return true;
            }

            /// <summary>
            /// Format property to string
            /// </summary>
            /// <returns>A <see cref="System.String" /> that represents this instance.</returns>
            public override string ToString()
            {
                return Format.Apply(this);
            }

            /// <summary>
            /// Initializes a new instance of the <see cref="SmartProperty" /> class.
            /// </summary>
            /// <param name="key">The key.</param>
            /// <param name="format">The format. <seealso cref="SmartPropertyFormat" /></param>
            public SmartProperty(string key, SmartPropertyFormat format = SmartPropertyFormat.Pair)
            {
                Key = key;
                Format = format;
                CanBeNegated = true;
                DefaultValue = 1;
            }

            public abstract ISmartProperty Determine(IConnectedAtom atom);
            public virtual int ConsumedH => 0;
            public abstract object Clone();



        }
    }
}
