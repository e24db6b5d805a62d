/*
 * Atom charge states whose integer values equal the formal charge, from -2 to +2. Casting a member
 * to int therefore gives the charge directly, so DBAnion gives -2.
 */
using System.ComponentModel;

namespace RENDALOR.MolGraph.Declarations.AtomQualifiers
{
    [Description("Charge of atom specifiers")]
    public enum Charges
    {
        [Description("None")]
        None = 0,

        [Description("Cationic charge")]
        Cation = 1,

        [Description("Double ammount of local cation charge")]
        DBCation = 2,

        [Description("Anionic charge")]
        Anion = -1,

        [Description("Double ammount of local anion charge")]
        DBAnion = -2,

        /// <summary>
        /// Aliases share values with the members above. When several names share a value, .NET
        /// Enum.ToString may return any of those names.
        /// </summary>
        Zero = None,
        Neutral = None,
        NoCharge = None,
        Positive = Cation,
        Positive1 = Cation,
        Plus1 = Cation,
        Positive2 = DBCation,
        Negative = Anion,
        Negative1 = Anion,
        Minus1 = Anion,
    }
}
