/*
 * Wraps one CyclicMembership value as an atom qualifier: its key and number come from the value,
 * its Oasis and Daylight spellings are kept as separate keys, and Accept leaves the atom unchanged
 * and always reports success.
 */
using RENDALOR.MolGraph.Declarations.AtomQualifiers;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.Parsable;


namespace RENDALOR.MolGraph.SMILES.Parsable.Entry
{
    public class CyclicMembershipQualifier : BaseQualifier, IQualifierParsable
    {
        public string OasisKey { get; }
        public string DaylightKey { get; }
        private readonly CyclicMembership _value;

        public CyclicMembershipQualifier(CyclicMembership value) : base(value.ToOasis(), (int)value )
        { 
            _value = value;
            OasisKey = value.ToOasis();
            DaylightKey = value.ToDayligth();
            // Keeps only the VALENCY_USER bits of the flags that the base constructor set.
            _parsecapabilites &= ParsableQualifierCapabilities.VALENCY_USER; 
        }
        public bool BasicQualifier(out System.Type qualifierType)
        {
            qualifierType = typeof(CyclicMembership); 
            return true;
        }
        public override bool Accept(IEditAtom value)
        {
            return true;
        }
    }
}
