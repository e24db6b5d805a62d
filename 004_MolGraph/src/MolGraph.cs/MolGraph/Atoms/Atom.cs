using RENDALOR.MolGraph.Declarations.AtomQualifiers;

namespace RENDALOR.MolGraph.Declarations
{
    /// <summary>
    ///     Atom with its qualifiers and no bonds.
    /// </summary>
    public class Atom : IEditAtom
    {
        public Atom()
        {
        }

        public Atom(ChemicalElement element)
        {
            Element = element;
        }

        /// <summary>
        ///     Copy of the qualifiers of another atom.
        /// </summary>
        public Atom(IAtom atom)
        {
            Element = atom.Element;
            Hybridization = atom.Hybridization;
            Charge = atom.Charge;
            Parity = atom.Parity;
            ValentState = atom.ValentState;
            Radical = atom.Radical;
            ChemicalClass = atom.ChemicalClass;
            HydrogensImplicit = atom.HydrogensImplicit;
            HydrogensExplicit = atom.HydrogensExplicit;
            Isotope = atom.Isotope;
            Aromatic = atom.Aromatic;
            if (atom is IEditAtom edit) ExplicitlyDefinedAtom = edit.ExplicitlyDefinedAtom;
            if (atom is Atom other) Flags = other.Flags;
        }

        public Hybridization Hybridization { get; set; }

        public ChemicalElement Element { get; set; }

        public Charges Charge { get; set; }

        public Parity Parity { get; set; }

        public ValentStates ValentState { get; set; }

        public Radical Radical { get; set; }

        public short ChemicalClass { get; set; }

        public int HydrogensImplicit { get; set; }

        public int HydrogensExplicit { get; set; }

        public int AtomicNumber => Element.AtomicNumber();

        public short Isotope { get; set; }

        public bool Aromatic { get; set; }

        /// <summary> Flags set by SMARTS compilation. </summary>
        public FlagQualifier Flags { get; private set; }

        public void AddFlag(FlagQualifier flag) => Flags |= flag;

        public void RemoveFlag(FlagQualifier flag) => Flags &= ~flag;

        public bool? ExplicitlyDefinedAtom { get; set; }

        public virtual bool IsSimpleAtom => true;

        public string Caption => Element.Symbol(Aromatic);

        public bool IsHydrogenAtom => Element == ChemicalElement.H;

        /// <summary>
        ///     Whether a target atom satisfies this atom as a query: element (X any atom, Q any hetero atom, AR any aromatic),
        ///     aromaticity, charge and a given isotope.
        /// </summary>
        public virtual bool CanMatch(IAtom other)
        {
            switch (Element)
            {
                case ChemicalElement.X:
                    break;
                case ChemicalElement.Q:
                    if (other.Element == ChemicalElement.C || other.Element == ChemicalElement.H) return false;
                    break;
                case ChemicalElement.AR:
                    if (!other.Aromatic) return false;
                    break;
                default:
                    if (other.Element != Element || other.Aromatic != Aromatic) return false;
                    break;
            }
            return other.Charge == Charge && (Isotope == 0 || Isotope == other.Isotope);
        }

        /// <summary>
        ///     SMILES of the atom: Daylight bracket atom, or the symbol with the Oasis qualifiers asked for.
        /// </summary>
        public virtual string ToSMILES(SMILESNotationType value, AtomQualifierList exportList)
        {
            switch (value)
            {
                case SMILESNotationType.Dayligth:
                case SMILESNotationType.DayligthExt:
                case SMILESNotationType.DaylightFragmentSMILES:
                    return ToDaylightSMILES();
            }
            // tetrahedral parity in writing order: {P-}/{P+} (as @/@@) with three neighbours, else Daylight @/@@ in the bracket
            var parity = Parity.IsThetraedral() && this is IConnectedAtom { Links.Count: 3 }
                ? (Parity.RotateSign() > 0 ? Parity.ThetraedralNegative : Parity.ThetraedralPositive) : Parity;
            var daylightParity = parity.ToOasis() == string.Empty ? parity.ToDayligth() : string.Empty;
            // a bracket keeps an atom given explicitly with its hydrogens as written
            bool bracket = daylightParity != string.Empty || ExplicitlyDefinedAtom == true || !ChemicalElementsConsts.InOrganicSet.Contains(Element);
            var symbol = Element.Symbol(Aromatic) + daylightParity;
            var smiles = (bracket ? "[" + symbol + "]" : symbol) + ((Isotope)(int)Isotope).ToOasisQualifier() + Charge.ToOasisQualifier()
                         + (daylightParity == string.Empty ? parity.ToOasisQualifier() : string.Empty);
            if (exportList.HasFlag(AtomQualifierList.Hydrogens)) smiles += ((Hydrogens)HydrogensImplicit).ToOasisQualifier();
            else if (bracket || HydrogensExplicit > 0) smiles += ((Hydrogens)System.Math.Max(HydrogensImplicit, HydrogensExplicit)).ToOasisQualifier();
            if (exportList.HasFlag(AtomQualifierList.Hybridization)) smiles += Hybridization.ToOasisQualifier();
            if (exportList.HasFlag(AtomQualifierList.Cyclic) && this is IConnectedAtom connected && connected.RingInfo != null)
                smiles += connected.RingInfo.CountOfRings.ToOasis().ToOasisQualifier();
            return smiles;
        }

        /// <summary>
        ///     Daylight SMILES of the atom: [isotope symbol chirality Hn charge :class] when any of them is set or the element
        ///     is outside the organic subset, else the bare symbol.
        /// </summary>
        public virtual string ToDaylightSMILES()
        {
            bool bracket = Isotope > 0 || Charge != Charges.Zero || Parity.ToDayligth() != string.Empty || HydrogensExplicit != 0
                           || Radical != Radical.none || ChemicalClass > 0 || !ChemicalElementsConsts.InOrganicSet.Contains(Element);
            if (!bracket) return Element.Symbol(Aromatic);
            var hydrogens = (Hydrogens)System.Math.Max(HydrogensImplicit, HydrogensExplicit);
            return "[" + (Isotope > 0 ? Isotope.ToString() : "") + Element.Symbol(Aromatic) + Parity.ToDayligth() + hydrogens.ToDayligth()
                   + Charge.ToDaylight() + (ChemicalClass > 0 ? ":" + ChemicalClass : "") + "]";
        }

        public override string ToString() => ToDaylightSMILES();

        public virtual int HeavyHNeighbors => 0;

        public virtual int CountCyclicBonds() => 0;

        public virtual int CountCoordinationCovalence() => 0;

        public virtual bool ParticipateInRings(int rCount) => false;

        public virtual bool HasNMemberRing(int rMember) => false;

        public virtual bool IsCyclic() => false;
    }
}
