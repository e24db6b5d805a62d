/*
 * Qualifier carrying one Hybridization value, keyed by its Oasis spelling; Accept writes that
 * value to the atom's Hybridization but returns false, unlike the flag and isotope qualifiers,
 * which return true.
 */
using RENDALOR.MolGraph.Declarations.AtomQualifiers;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.Parsable;
namespace RENDALOR.MolGraph.SMILES.Parsable.Entry
{
    public class HybridizationQualifiers : BaseQualifier, IQualifierParsable
    {
        readonly Hybridization _hybridization;

        public HybridizationQualifiers(Hybridization hybridization)
            : base(hybridization.ToOasis(), (int)hybridization)
        {
            _hybridization = hybridization;
            _parsecapabilites &= ParsableQualifierCapabilities.VALENCY_USER;
        }

        public override bool Accept(IEditAtom value)
        {
            value.Hybridization =_hybridization;
            return false; 
        }
    }
}
