using RENDALOR.MolGraph.Declarations.AtomQualifiers;

namespace RENDALOR.MolGraph.Declarations
{
    /// <summary>
    /// Internmediate step between IAtom and IConnectedAtom
    /// Same interface as IAtom, but with write accessors. 
    /// </summary>
    public interface IEditAtom: IAtom
    {
        /// <summary>Preffered hybridization</summary>
        new Hybridization Hybridization { get; set; }

        /// <summary>
        /// Element
        /// </summary>
        new ChemicalElement Element { get; set; }

        /// <summary>
        /// Charge of atom
        /// </summary>
        new Charges Charge { get; set; }

        new Parity Parity { get; set; }

        new ValentStates ValentState { get; set; }

        new Radical Radical { get; set; }

        /// <summary>
        /// Custom defined atom class
        /// </summary>
        new short ChemicalClass { get; set; }

        /// <summary> Count of implicitly associated Hydrogens</summary>
        new int HydrogensImplicit { get; set; }

        /// <summary> Count of explicitly associated Hydrogens</summary>
        new int HydrogensExplicit { get; set; }

        /// <summary>
        /// Declares no setter: unlike the members around it, this one stays read-only.
        /// </summary>
        int AtomicNumber { get; }

        /// <summary>
        /// Mass specification if isotopes specified. Otherwise 0
        /// </summary>
        new short Isotope { get; set; }

        new bool Aromatic { get; set; }

        /// <summary>
        /// Flags are separate bits (Empty is 0), so adding and removing one flag leaves the others
        /// set.
        /// </summary>
        void AddFlag(FlagQualifier flag);

        void RemoveFlag(FlagQualifier flag);

        /// <summary>
        /// Nullable: null is a third state, distinct from both true and false.
        /// </summary>
        bool? ExplicitlyDefinedAtom { get; set; }
    }
}
