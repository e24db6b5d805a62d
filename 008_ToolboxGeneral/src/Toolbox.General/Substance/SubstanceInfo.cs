/*
 * An InputSubstance with an extra UniqueId Guid supplied at construction, plus a readable text
 * form.
 */
using System;

namespace Toolbox.General.Substance
{
    /// <summary>
    /// Represents additional information about substance
    /// </summary>
    [Serializable]
    public class SubstanceInfo : InputSubstance
    {
        public readonly Guid UniqueId;

        public SubstanceInfo(Guid tbId, int cas, string name, string smiles) : base(cas, name, smiles)
        {

            UniqueId = tbId;
        }

        public override string ToString()
        {
            // Names are joined with "|". For example, "CAS: 64175; SMILES: CCO; Names:
            // ethanol|alcohol".
            return string.Format("CAS: {0}; SMILES: {1}; Names: {2}", Cas, Smiles, string.Join("|", AllNames));
        }
    }
}
