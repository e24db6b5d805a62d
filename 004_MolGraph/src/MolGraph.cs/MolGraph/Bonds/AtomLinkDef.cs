/*
 * Base for a one-directional bond entry kept in an atom's link list. It holds the neighbour atom
 * and a bond type and renders the bond as SMILES text; subclasses supply the cloning.
 */
using RENDALOR.MolGraph.Declarations.Extesions;
using RENDALOR.MolGraph.SMILES;
using Newtonsoft.Json;

namespace RENDALOR.MolGraph.Declarations
{
    public abstract class AtomLinkDef : IAtomLink
    {
        private BondType _bondType;

        /// <summary>
        ///     Linked to atom.
        /// </summary>
        public IEditableConnectedAtom ToAtom { get; protected set; }

        /// <summary>
        /// Explicit interface member that exposes the same neighbour object through the read-only
        /// interface.
        /// </summary>
        IConnectedAtom IAtomLink.ToAtom => ToAtom;


        /// <summary>
        ///     Bond type.
        /// </summary>
        public virtual BondType Bond
        {
            get => _bondType;
            protected set => _bondType = value;
        }

        /// <summary>
        /// Bond symbol followed by the neighbour atom's own text.
        /// </summary>
        public override string ToString()
        {
            return Bond.DayligthSmilesBond() + ToAtom;
        }

        /// <summary>
        /// Goes through the virtual Bond setter, so a subclass override sees the change; the
        /// constructor writes the field directly instead.
        /// </summary>
        public void Assign(IEditableConnectedAtom node, BondType bond)
        {
            ToAtom = node;
            Bond = bond;
        }

        protected AtomLinkDef(IEditableConnectedAtom atom, BondType bond)
        {
            ToAtom = atom;
            _bondType = bond;
        }
        
        public abstract IEditableAtomLink CloneLink();

        public abstract IEditableAtomLink CloneToAtom(IConnectedAtom atom);

        public virtual bool CanMatchBond(BondType other, bool cyclic)
        {
            return Bond.CanMatch(cyclic, other);
        }

        public virtual string ToDaylightSMILES()
        {
            return Bond.DayligthSmilesBond();
        }

        public virtual string ToSMILES(IAtom fromNode, SMILESNotationType notation)
        {
            return fromNode.BondToString(ToAtom, Bond, notation);
        }
    }
}
