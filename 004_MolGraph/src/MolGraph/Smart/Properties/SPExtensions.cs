/*
 * Helpers that turn a property or a parity into its SMARTS form.
 */
using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.Smart
{
    namespace SmartPropertyDefinitions
    {
        public static class Extensions
        {
            /// <summary>
            /// Writes '!' only when the property is both negatable and negated, and omits the
            /// number when it equals DefaultValue. For example, a Pair property with Key "e" gives
            /// "e" for 1 and "e2" for 2. Key prints only the key, and Value prints only the number.
            /// </summary>
            public static string Apply(this SmartPropertyFormat format, ISmartProperty property)
            {
                string text = property.CanBeNegated && property.IsNegated ? "!" : "";
                // conclude to default value
                string value = property.Value != property.DefaultValue ? property.Value.ToString() : "";
                switch (format)
                {
                    case SmartPropertyFormat.Pair:
                        text = $"{text}{property.Key}{value}";
                        break;
                    case SmartPropertyFormat.Key:
                        text += property.Key;
                        break;
                    case SmartPropertyFormat.Value:
                        text += value;
                        break;
                }
                return text;
            }

            /// <summary>
            /// Parity.None maps to Undefined, the value the bucket treats as absent. Other parities
            /// map to their enum integer.
            /// </summary>
            public static int ToSmartPropertyCode (this Declarations.AtomQualifiers.Parity parity)
            {
                if (parity == Declarations.AtomQualifiers.Parity.None)
                {
                    return SmartProperty.Undefined;
                }
                return (int) parity;
            }
        }
    }
}
