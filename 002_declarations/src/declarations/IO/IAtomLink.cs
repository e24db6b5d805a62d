namespace RENDALOR.MolGraph.Declarations
{
    /// <summary>
    /// A bond as seen from its owning atom: only the far end, ToAtom, is stored here.
    /// </summary>
    public interface IAtomLink
    {
        IConnectedAtom ToAtom { get; }

        /// <summary>
        /// Bond type
        /// </summary>
        BondType Bond { get; }

        /// <summary>
        /// Determine whenever other bond can match this bond
        /// </summary>
        /// <param name="other"></param>
        /// <returns>true if bond match</returns>
        bool CanMatchBond(BondType other, bool cyclic);

        /// <summary>
        /// Conversion to DaylightSMILES
        /// </summary>
        /// <returns></returns>
        string ToDaylightSMILES();

         /// <summary>
         /// fromNode fixes the reading direction, which matters for directional bonds such as / and
         /// \.
         /// </summary>
         string ToSMILES(IAtom fromNode, SMILESNotationType notation);

        IEditableAtomLink CloneLink();

        IEditableAtomLink CloneToAtom(IConnectedAtom atom);

    }
}
