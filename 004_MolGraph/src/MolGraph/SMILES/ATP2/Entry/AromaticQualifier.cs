/*
 * Qualifier that marks an atom as aromatic or not from its Aromatic value; Accept writes the
 * result of IsAromatic to the atom and always succeeds.
 */
using RENDALOR.MolGraph.Declarations.AtomQualifiers;
using RENDALOR.MolGraph.Declarations;
using RENDALOR.MolGraph.Declarations.Parsable;
namespace RENDALOR.MolGraph.SMILES.Parsable.Entry
{
    public class AromaticQualifier : BaseQualifier, IQualifierParsable
    {
        public Aromatic Aromacity { get; internal set; }
        /// <summary>
        /// Both keys are recomputed from Aromacity on each read, so they follow later internal
        /// changes to it and need not equal the key given to the constructor.
        /// </summary>
        public string OasisKey => AromaticExtension.ToOasis(Aromacity);

        public string DaylightKey => AromaticExtension.ToDayligth(Aromacity);
        public bool BasicQualifier(out System.Type qualifierType)
        {
            qualifierType = typeof(Aromatic);
            return true;
        }

        public AromaticQualifier(string key, Aromatic qualifier)
            : base(key, (int)qualifier)
        {
            Aromacity = qualifier;
        }

        public override bool Accept(IEditAtom value)
        {
            value.Aromatic = AromaticExtension.IsAromatic(Aromacity);
            return true;
        }
    }
}
