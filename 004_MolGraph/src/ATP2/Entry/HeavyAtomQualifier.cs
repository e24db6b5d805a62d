/*
 * Exposes a HeavyAtom value as an atom qualifier keyed by its Oasis spelling, with the Daylight
 * spelling held separately; Accept never changes the atom and always returns false.
 */
using RENDALOR.MolGraph.Declarations.AtomQualifiers;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.Parsable;

namespace RENDALOR.MolGraph.SMILES.Parsable.Entry
{
    public class HeavyAtomQualifier : BaseQualifier, IQualifierParsable
    {
        public string OasisKey { get; }

        public string DaylightKey { get; }

        public HeavyAtomQualifier(HeavyAtom heavyAtom)
            : base(heavyAtom.ToOasis(), (int)heavyAtom)
        {
            _parsecapabilites &= ParsableQualifierCapabilities.VALENCY_USER;
            OasisKey = heavyAtom.ToOasis();
            DaylightKey = heavyAtom.ToDaylight();
        }

        public override bool Accept(IEditAtom value)
        {
            return false;
        }
    }
}
