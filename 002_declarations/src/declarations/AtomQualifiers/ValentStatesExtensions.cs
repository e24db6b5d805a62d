/*
 * Extension methods that turn a ValentStates value into its integer, a bond code and qualifier
 * text, and that test whether two values match. The text methods treat NotSet and Unknown as
 * absent and print any other value as "v" followed by its integer. ToOasisQualifier builds on
 * ToOasis and adds braces, so (ValentStates)3 gives "v3" and then "{v3}".
 */
namespace  RENDALOR.MolGraph.Declarations.AtomQualifiers
{
    public static class ValentStatesExtensions
    {
        public static int ToInt(this ValentStates value)
        {
            return (int)value;
        }

        /// <summary>
        /// Doubles the integer value, so 3 gives 6 and Unknown (-1) gives -2.
        /// </summary>
        public static int ToBondCode(this ValentStates value)
        {
            return (int)value * 2;
        }

        public static string ToOasisQualifier(this ValentStates value)
        {
            string str = ToOasis(value);

            // Absent states give an empty string, not "{}".
            if (str == string.Empty)
            {
                return string.Empty;
            }
            else return '{' + str + '}';
        }

        public static string ToOasis(this ValentStates value)
        {
            if (value == ValentStates.NotSet || value == ValentStates.Unknown) return string.Empty;
            else return string.Format("v{0}", (int)value);

        }

        public static string ToDaylight(this ValentStates value)
        {
            if (value == ValentStates.NotSet || value == ValentStates.Unknown) return string.Empty;
            else return string.Format("v{0}", (int)value);

        }

        public static bool Match(this ValentStates value, ValentStates other)
        {
            // NotSet on the left works as a wildcard and matches any other value. Otherwise the
            // two values must be equal, so Unknown matches only Unknown.
            return (value == ValentStates.NotSet) || (value == other);
        }


    }
}
