/*
 * Directed bond held by an atom toward its neighbour; its order and target can be changed in
 * place, and it can be copied or re-pointed at another atom.
 */
namespace RENDALOR.MolGraph.Declarations
{
    /// <summary>
    ///     Bond from an atom to the atom it points at.
    /// </summary>
    public class AtomLink : AtomLinkDef, IEditableAtomLink
    {
        public AtomLink(IEditableConnectedAtom atom, BondType bond) : base(atom, bond)
        {
        }

        /// <summary>
        /// Changes this direction only; the reverse link held by the other atom keeps its own bond.
        /// </summary>
        public void SetBond(BondType bond)
        {
            Bond = bond;
        }

        public void SetAtom(IEditableConnectedAtom newAtom)
        {
            ToAtom = newAtom;
        }

        public override IEditableAtomLink CloneLink()
        {
            return new AtomLink(ToAtom, Bond);
        }

        public override IEditableAtomLink CloneToAtom(IConnectedAtom atom)
        {
            // Used when cloning a graph, so the copied bond points at the copied atom; the cast
            // throws if the atom is not editable.
            return new AtomLink((IEditableConnectedAtom)atom, Bond);
        }
    }
}
