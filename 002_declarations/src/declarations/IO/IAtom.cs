using RENDALOR.MolGraph.Declarations.AtomQualifiers;

namespace RENDALOR.MolGraph.Declarations
{
    /// <summary>
    /// Minimal tokens to build SMILES
    /// </summary>
    public interface IAtom
    {
        /// <summary>Preffered hybridization</summary>
        Hybridization Hybridization { get; }

        /// <summary>
        /// Element
        /// </summary>
        ChemicalElement Element { get; }

        /// <summary>
        /// Charge of atom
        /// </summary>
        Charges Charge { get; }

        /// <summary>
        /// NotSet means no valence was stated. Other valences are cast ints, written as v plus the
        /// number.
        /// </summary>
        ValentStates ValentState { get; }

        Radical Radical { get; }

        /// <summary>
        /// Custom defined atom class
        /// </summary>
        short ChemicalClass { get; }

        /// <summary> Count of implicitly associated Hydrogens</summary>
        int HydrogensImplicit { get; }

        /// <summary> Count of explicitly associated Hydrogens</summary>
        int HydrogensExplicit { get; }

        int AtomicNumber { get; }

        /// <summary>
        /// Mass specification if isotopes specified. Otherwise 0
        /// </summary>
        short Isotope { get; }

        bool Aromatic { get; }

        /// <summary>
        /// None (0) is the default and means no parity. Unspecified (100) is a different value.
        /// </summary>
        Parity Parity { get; }

        bool IsSimpleAtom { get; }
        bool CanMatch(IAtom other);

        /// <summary>
        /// exportList is a flag combination. AtomQualifierList.None asks for no qualifiers.
        /// </summary>
        string ToSMILES(SMILESNotationType value, AtomQualifierList exportList);

        string Caption { get; }

        bool IsHydrogenAtom { get; }



        string ToDaylightSMILES();

        int HeavyHNeighbors { get; }

        int CountCyclicBonds();

        int CountCoordinationCovalence();

        /// <summary> Counts of rings in which is atom participate</summary>
        /// <returns></returns>
        bool ParticipateInRings(int rCount);

        /// <summary>
        /// Test has atom rMember ring
        /// </summary>
        /// <returns></returns>
        bool HasNMemberRing(int rMember);


        bool IsCyclic();
    }
}
