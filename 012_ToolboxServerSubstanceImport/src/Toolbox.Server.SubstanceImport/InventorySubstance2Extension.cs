/*
 * Extension that returns the given substance either unchanged or as a copy, depending on whether
 * its composition only repeats the substance itself.
 */
using System.Linq;
using Toolbox.General.Substance;

namespace Toolbox.Server.SubstanceImport
{
    public static class InventorySubstance2Extension
    {
        public static RENDALOR.Toolbox.Server.Declarations.Substance.Quantitative.InventorySubstance2 RemoveEchaDummyCompositions(this RENDALOR.Toolbox.Server.Declarations.Substance.Quantitative.InventorySubstance2 substance)
        {
         // A copy is made only when the composition has one component, the type is
         // multi-constituent, and the first constituent's CAS and RSmiles match the substance's;
         // otherwise the same instance is returned.
         if ((substance.Composition != null) && (substance.Composition.ComponentsCount == 1) && substance.Composition.Constituents.Any() && (substance.SubstanceTypeTB == Toolbox.General.Chemical.SubstanceType.MultiConstituent) &&
               (substance.Cas.Equals(substance.Composition.Constituents.First().Component.Cas)) &&
               (substance.Smiles.RSmiles == substance.Composition.Constituents.First().Component.Smiles.RSmiles)
               )
            {
                var clone = new RENDALOR.Toolbox.Server.Declarations.Substance.Quantitative.InventorySubstance2(substance, true);
                return clone;
            }

           return substance;

        }
    }
}
