using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.AtomValidation
{
    /// <summary>
    /// Defines the implicit qualifiers of an atom (implicit hydrogens, valent state) from its element, charge and bonds.
    /// </summary>
    public interface IDefineAtomImplicitQualifiers
    {
        /// <param name="atom">Atom to define</param>
        /// <param name="explicitlyDefinedAtom">The atom was written with all its qualifiers (a SMILES bracket atom): it has no implicit hydrogens</param>
        void DefineAtom(IEditableConnectedAtom atom, bool explicitlyDefinedAtom = false);
    }
}
