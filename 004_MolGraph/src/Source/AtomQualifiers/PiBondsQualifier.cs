/*
 * Holds one pi-bond count with Oasis and Daylight keys taken from the value; with no Parse of its
 * own, matching is left to BaseQualifier.
 */
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.AtomQualifiers;
using RENDALOR.MolGraph.Declarations.Parsable;

namespace RENDALOR.MolGraph.SMILES.Parsable.Entry
{
    public class PiBondsQualifier : BaseQualifier, IQualifierParsable
    {
        public string OasisKey { get; }

        public string DaylightKey { get; }

        public PiBondsQualifier(PiBonds value) : base(
            value.ToOasis(),
            (int)value)
        {
            OasisKey = value.ToOasis();
            DaylightKey = value.ToDaylight();
        }

        public bool BasicQualifier(out System.Type qualifierType)
        {
            qualifierType = typeof(PiBonds);
            return true;
        }

        public override bool Accept(IEditAtom value)
        {
            // Returns false and leaves the atom unchanged, so this qualifier never applies a
            // value.
            return false;
        }
    }

    
}
