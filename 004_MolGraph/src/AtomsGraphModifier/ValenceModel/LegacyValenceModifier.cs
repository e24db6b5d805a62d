namespace RENDALOR.MolGraph.ValenceModel
{
    /// <summary>
    /// Valence model of the earlier parser: every atom gets its hydrogens from the element tables.
    /// </summary>
    public class LegacyValenceModifier : ImplicitValenceModifier
    {
        public LegacyValenceModifier(IAromaticAtomSingleBonds aromaticAtomDef, bool countChargeAsUsedValence = false)
            : base(aromaticAtomDef, countChargeAsUsedValence, false)
        {
        }
    }
}
