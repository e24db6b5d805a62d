/*
 * Extension methods that turn a Radical value into SMILES qualifier text. ToOasis maps one free
 * electron to "." and two to ":", and gives an empty string for anything else. ToOasisQualifier
 * wraps that text in braces, so Radical.one becomes "{.}" and none becomes "". ToDaylight gives an
 * empty string for every value.
 */
namespace RENDALOR.MolGraph.Declarations.AtomQualifiers
{
    public static class RadicalExtension
    {
        /// <summary>
        /// Undefined is an alias of none, so it is also reported as not parsable.
        /// </summary>
        public static bool IsParsable(this Radical value)
        {
            return value != Radical.none;
        }

        public static string ToOasisQualifier(this Radical value)
        {
            string val = ToOasis(value);

            // An empty symbol gives an empty string, not "{}", so no empty braces are written.
            if (val != string.Empty)
            {
                return "{" + val + "}";
            }
            else return string.Empty;
        }

        public static string ToOasis(this Radical value)
        {
            switch (value)
            {
                case Radical.one:
                    return ".";

                case Radical.two:
                    return ":";

                // Covers none and any integer cast to Radical that has no named member.
                default:
                    break;
            }

            return "";
        }

        public static string ToDaylight(this Radical value)
        {
            return string.Empty;
        }
    }
}
