namespace RENDALOR.MolGraph.Declarations
{
    public interface IEditableAtomLink : IAtomLink
    {
        /// <summary>
        /// Define bond type
        /// </summary>
        void SetBond(BondType bond);

        /// <summary>
        /// Define atom to link
        /// </summary>
        void SetAtom(IEditableConnectedAtom newAtom);

        /// <summary>
        /// Hides IAtomLink.ToAtom with the editable type, so callers can edit the far atom without
        /// a cast.
        /// </summary>
        new IEditableConnectedAtom ToAtom { get; }
    }
}
