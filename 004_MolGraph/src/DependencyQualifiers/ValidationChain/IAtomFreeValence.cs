using RENDALOR.MolGraph.Declarations;

namespace RENDALOR.MolGraph.AtomValidation
{
    /// <summary>
    /// Free valence of an atom: bonds it can still form besides those it has.
    /// </summary>
    public interface IAtomFreeValence
    {
        /// <param name="atom">The atom</param>
        /// <param name="usedCode">Doubled bond order of its bonds (<see cref="IConnectedAtom.UsedCovalentBondsCode"/>)</param>
        /// <param name="hExplicit">Its explicit hydrogens</param>
        int GetFreeValence(IConnectedAtom atom, int usedCode, int hExplicit);
    }
}
