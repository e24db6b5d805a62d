using System.Collections.Generic;

namespace RENDALOR.MolGraph.Declarations
{
    /// <summary>
    /// Place of an element in the periodic table: group (1-18, IUPAC).
    /// </summary>
    public struct PeriodicTablePositionType
    {
        public int Group { get; }

        public PeriodicTablePositionType(int group)
        {
            Group = group;
        }
    }

    /// <summary>
    /// Symbols and classification of the chemical elements.
    /// </summary>
    public static class ChemicalElementsExtensions
    {
        private static readonly string[] Symbols = ("H He Li Be B C N O F Ne Na Mg Al Si P S Cl Ar K Ca Sc Ti V Cr Mn Fe Co Ni Cu Zn " +
            "Ga Ge As Se Br Kr Rb Sr Y Zr Nb Mo Tc Ru Rh Pd Ag Cd In Sn Sb Te I Xe Cs Ba La Ce Pr Nd Pm Sm Eu Gd Tb Dy Ho Er Tm Yb " +
            "Lu Hf Ta W Re Os Ir Pt Au Hg Tl Pb Bi Po At Rn Fr Ra Ac Th Pa U Np Pu Am Cm Bk Cf Es Fm Md No Lr Rf Db Sg Bh Hs Mt Ds " +
            "Rg Cn Nh Fl Mc Lv Ts Og").Split(' ');

        private static readonly int[] PeriodEnds = { 2, 10, 18, 36, 54, 86, 118 };

        private static readonly HashSet<ChemicalElement> NonMetals = new HashSet<ChemicalElement>
        {
            ChemicalElement.H, ChemicalElement.He, ChemicalElement.B, ChemicalElement.C, ChemicalElement.N, ChemicalElement.O,
            ChemicalElement.F, ChemicalElement.Ne, ChemicalElement.Si, ChemicalElement.P, ChemicalElement.S, ChemicalElement.Cl,
            ChemicalElement.Ar, ChemicalElement.Ge, ChemicalElement.As, ChemicalElement.Se, ChemicalElement.Br, ChemicalElement.Kr,
            ChemicalElement.Sb, ChemicalElement.Te, ChemicalElement.I, ChemicalElement.Xe, ChemicalElement.At, ChemicalElement.Rn,
            ChemicalElement.Ts, ChemicalElement.Og,
        };

        /// <summary>
        /// Element symbol (C, Cl, ...); lower case for an aromatic atom (c, se). Pseudo-atoms: * for any atom, else their name.
        /// </summary>
        public static string Symbol(this ChemicalElement element, bool aromatic = false)
        {
            string symbol;
            if (element.IsRealAtom())
                symbol = Symbols[(int)element - 1];
            else if (element == ChemicalElement.X)
                symbol = "*";
            else
                symbol = element.ToString("G");
            return aromatic ? symbol.ToLowerInvariant() : symbol;
        }

        /// <summary>
        /// SMILES of a plain atom of the element: the symbol for the organic subset, else the symbol in brackets.
        /// </summary>
        public static string ToSMILES(this ChemicalElement element, bool aromatic)
        {
            var symbol = element.Symbol(aromatic);
            return ChemicalElementsConsts.InOrganicSet.Contains(element) ? symbol : "[" + symbol + "]";
        }

        /// <summary> True for an element of the periodic table (not a pseudo-atom). </summary>
        public static bool IsRealAtom(this ChemicalElement element) => (int)element >= 1 && (int)element <= Symbols.Length;

        public static bool CanBeAromatic(this ChemicalElement element) => ChemicalElementsConsts.InAromaticSet(element);

        /// <summary> Atomic number; 0 for a pseudo-atom. </summary>
        public static int AtomicNumber(this ChemicalElement element) => element.IsRealAtom() ? (int)element : 0;

        public static PeriodicTablePositionType PeriodicTablePosition(this ChemicalElement element)
        {
            if (!element.IsRealAtom()) return new PeriodicTablePositionType(0);
            int z = (int)element;
            int period = 0;
            while (z > PeriodEnds[period]) period++;
            int start = period == 0 ? 0 : PeriodEnds[period - 1];
            int pos = z - start;
            int size = PeriodEnds[period] - start;
            int group;
            if (size == 2) group = pos == 1 ? 1 : 18;
            else if (size == 8) group = pos <= 2 ? pos : pos + 10;
            else if (size == 18) group = pos;
            else group = pos <= 2 ? pos : pos <= 17 ? 3 : pos - 14;
            return new PeriodicTablePositionType(group);
        }

        public static bool IsMetal(this ChemicalElement element) => element.IsRealAtom() && !NonMetals.Contains(element);

        public static bool IsHalogen(this ChemicalElement element)
        {
            switch (element)
            {
                case ChemicalElement.F:
                case ChemicalElement.Cl:
                case ChemicalElement.Br:
                case ChemicalElement.I:
                case ChemicalElement.At:
                    return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Element sets of the SMILES notation.
    /// </summary>
    public static class ChemicalElementsConsts
    {
        /// <summary> The organic subset: elements written without brackets. </summary>
        public static readonly HashSet<ChemicalElement> InOrganicSet = new HashSet<ChemicalElement>
        {
            ChemicalElement.B, ChemicalElement.C, ChemicalElement.N, ChemicalElement.O, ChemicalElement.P,
            ChemicalElement.S, ChemicalElement.F, ChemicalElement.Cl, ChemicalElement.Br, ChemicalElement.I,
        };

        private static readonly ChemicalElement[] AromaticAtoms =
        {
            ChemicalElement.B, ChemicalElement.C, ChemicalElement.N, ChemicalElement.O, ChemicalElement.P,
            ChemicalElement.S, ChemicalElement.As, ChemicalElement.Se, ChemicalElement.Te,
        };

        /// <summary> Elements that may be written aromatic (lower case). </summary>
        public static IEnumerable<ChemicalElement> GetAromaticAtoms() => AromaticAtoms;

        public static bool InAromaticSet(ChemicalElement element) => System.Array.IndexOf(AromaticAtoms, element) >= 0;
    }
}
