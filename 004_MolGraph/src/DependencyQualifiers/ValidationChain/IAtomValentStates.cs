using System.Collections.Generic;
using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.AtomValidation
{
    /// <summary>
    /// Valent states an element takes at the charge of an atom.
    /// </summary>
    public interface IAtomValentStates
    {
        /// <summary> The atom can take all the given valent states </summary>
        bool HasValentStates(IAtom atom, params int[] valentStates);

        /// <summary> The lowest valent state of the atom, null for an element without valence model </summary>
        int? NormalValence(IAtom atom);

        IEnumerable<int> AtomValentStates(IAtom atom);
    }
}
