/*
 * Qualifier that sets one FlagQualifier on an atom, keyed by the flag's ToString text and numbered
 * by its value; Accept adds the flag and always reports success.
 */
using RENDALOR.MolGraph.Declarations.AtomQualifiers;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.Parsable;
namespace RENDALOR.MolGraph.SMILES.Parsable.Entry
{
    public class FlaggedQualifier : BaseQualifier
    {
        readonly FlagQualifier _flag;
        public FlaggedQualifier(FlagQualifier flag)
            : base(flag.ToString(), (int)flag)
        {
            _flag = flag;
            _parsecapabilites &= ParsableQualifierCapabilities.VALENCY_USER;
        }

        public override bool Accept(IEditAtom value)
        {
            value.AddFlag(_flag);
            return true;
        }
    }
}
