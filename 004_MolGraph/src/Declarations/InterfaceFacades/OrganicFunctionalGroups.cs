/*
 * Exposes SMARTS patterns for common organic functional groups as public static strings that
 * callers pass to a pattern matcher.
 */
namespace RENDALOR.MolGraph.Facades {
    public class OrganicFunctionalGroups {
        public static string Aldehyde = "[CX3H1]=[OX1;!$(O=C~[!#1;!#6])]";
        /// <summary>
        /// Numbers after a colon are atom map labels, so here the carbon is 1, the nitrogen 2 and
        /// the oxygen 3, and several atoms in a pattern may share one label.
        /// </summary>
        public static string Amide = "[NX3:2][CX3:1]=[OX1:3]";
        public static string Amine = "[NX3;!$(NC~[!#1;!#6]):2]";
        public static string Anhydride = "[CX3:1](=[OX1:2])[OX2:3][CX3:1]=[OX1:2]";
        public static string Ester = "[#6:5][OX2:2][CX3:1](=[O:3])[#6:4]";
        public static string Ether = "[OD2;!$(OC~[!#1;!#6]):2]([#6:1])[#6:1]";
        public static string Ketone = "[#6:2][CX3:1](=[O:3])[#6:2]";
        public static string Nitrile = "[NX1:2]#[CX2:1]";
        /// <summary>
        /// The two alternatives inside the brackets match the nitro group in either its neutral
        /// form or its charge-separated form.
        /// </summary>
        public static string Nitro = "[#6:1][$([NX3:2](=[O:3])=[O:3]),$([NX3+:1](=[O:3])[O-:3])]";
        public static string Peroxide = "[OX2,OX1-][OX2,OX1-]";
        public static string Phenol = "[c:1][OX2H:2]";
        public static string Sulfide = "[#6][SX2H0;!$(SC~[!#1;!#6])][#6]";
        public static string SulfonicAcid = "[#6:1][$([SX4:2](=[OX1:4])(=[OX1:4])[OX2H,OX1H0-:3]),$([SX4+2:2]([OX1-:4])([OX1-:4])[OX2H,OX1H0-:3])]";


    }
}
