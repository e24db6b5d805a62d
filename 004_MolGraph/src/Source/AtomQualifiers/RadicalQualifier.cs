/*
 * Holds one radical state with Oasis and Daylight keys and writes it to the edited atom in Accept;
 * no Parse is defined here, so matching is left to BaseQualifier.
 */
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.AtomQualifiers;
using RENDALOR.MolGraph.Declarations.Parsable;


namespace RENDALOR.MolGraph.SMILES.Parsable.Entry
{
    public class RadicalQualifier : BaseQualifier, IQualifierParsable
    {
        private readonly Radical _radical;

        public string OasisKey { get; }

        public string DaylightKey { get; }

        public RadicalQualifier(Radical radical) : base(
            radical.ToOasis() + "{}",
            (int)radical)
        {
            _radical = radical;
            OasisKey = radical.ToOasis();
            DaylightKey = radical.ToDaylight();
            // The bitwise AND keeps only SupportsAppend, if it was set, from the inherited
            // capability flags and clears all others; the base key already carries the "{}"
            // suffix.
            _parsecapabilites &= ParsableQualifierCapabilities.SupportsAppend;
        }


        public bool BasicQualifier(out System.Type qualifierType)
        {
            qualifierType = typeof(RadicalQualifier);
            return true;
        }

        public override bool Accept(IEditAtom value)
        {
            value.Radical = _radical;
            return true;
        }
    }
}
