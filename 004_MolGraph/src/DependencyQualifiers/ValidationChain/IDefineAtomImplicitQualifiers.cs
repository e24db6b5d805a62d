using System.Collections.Generic;
using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.AtomValidation
{
    /// <summary>
    /// Sets what an atom's text leaves implicit: hydrogens and valent state.
    /// </summary>
    public interface IDefineAtomImplicitQualifiers
    {
        /// <param name="atom">Atom in its graph</param>
        /// <param name="explicitlyDefinedAtom">The atom was written with its hydrogens and charge (bracket atom)</param>
        void DefineAtom(IEditableConnectedAtom atom, bool explicitlyDefinedAtom = false);
    }

    /// <summary>
    /// Valent states an element has at a charge.
    /// </summary>
    public interface IAtomValentStates
    {
        bool HasValentStates(IAtom atom, params int[] valentStates);

        int? NormalValence(IAtom atom);

        IEnumerable<int> AtomValentStates(IAtom atom);
    }

    /// <summary>
    /// Valence an atom has left for more bonds.
    /// </summary>
    public interface IAtomFreeValence
    {
        /// <param name="atom">Atom</param>
        /// <param name="usedCode">Doubled order of its bonds (see BondCode)</param>
        /// <param name="hExplicit">Hydrogens given to the atom</param>
        int GetFreeValence(IConnectedAtom atom, int usedCode, int hExplicit);
    }
}
