/*
 * Converts an inventory substance into a registered substance, recursing through its composition.
 * The stereo mode decides both which SMILES is used and which hash becomes the Id. The substance
 * type decides between a multi- and a mono-constituent result. Constituents, additives and
 * impurities are each converted with the same mode and re-added with their proportions, qualifiers
 * and units. The result is a tree of registered substances that mirrors the inventory tree.
 */
using System;
using RENDALOR.Toolbox.Server.Declarations.Substance.Input;
using RENDALOR.UoM.Interfaces;
using Toolbox.General;
using Toolbox.General.Substance;
using Toolbox.General.Substance.Connectivity;

namespace RENDALOR.Toolbox.Server.Declarations.Substance.Quantitative
{
    public static class InventorySubstanceToRegisteredSubstance
    {
        public static RegisteredSubstance ToRegisteredSubstance(this InventorySubstance2 substance2, StereoMode mode)
        {
            // AccountStereo takes the full Smiles and Hash; any other mode takes the 2D Smiles and
            // HashNoStereo. Structure and Id therefore always follow the same choice.
            Smiles s =
                    new Smiles(
                        mode == StereoMode.AccountStereo ? (Smiles) substance2.Smiles : substance2.TwoDSmiles);
            Guid u = mode == StereoMode.AccountStereo ? substance2.Hash : substance2.HashNoStereo;
            RegisteredSubstance r ;
            // Only Mixture and MixturePlusAdds become a multi-constituent substance; every other
            // type becomes mono-constituent.
            switch (substance2.SubstanceTypeTB)
            {
                case global::Toolbox.General.Chemical.SubstanceType.Mixture:
                case global::Toolbox.General.Chemical.SubstanceType.MixturePlusAdds:
                    r = new MultiConstituentSubstance((int) substance2.Cas, s,substance2.SubstanceTypeTB) { Id = u };
                    break;
                default:
                    r = new MonoConstituentSubstance((int)substance2.Cas,s, substance2.SubstanceTypeTB){ Id = u };
                        break;
            }

            // Without a composition, the substance is returned with its Composition left unset.
            if (substance2.Composition == null) return r;
            r.Composition = new Composition<AbstractSubstance<Smiles, IUnitInfo>, IUnitInfo>();
            foreach (var v in substance2.Composition.Constituents)
            {
                // Each component must be an InventorySubstance2, or the cast throws. It is
                // converted with the same mode, so nested compositions are rebuilt to any depth.
                var t = ToRegisteredSubstance(((InventorySubstance2)v.Component), mode);
                // The real min and max proportions, the typical proportion, their qualifiers and
                // both units are carried over unchanged. The additive and impurity loops below do
                // the same for their lists.
                r.Composition.AddConstituent(new CompositionRecord<AbstractSubstance<Smiles, IUnitInfo>, IUnitInfo>(t,
                    v.ProportionRealMinQualifier, v.ProportionRealMin, v.ProportionRealMaxQualifier,
                    v.ProportionRealMax, v.ProportionTypicalQualifier, v.ProportionTypical, v.UnitTypical,
                    v.UnitReal));
            }
            foreach (var v in substance2.Composition.Additives)
            {
                var t = ToRegisteredSubstance(((InventorySubstance2)v.Component), mode);
                r.Composition.AddAdditive(new CompositionRecord<AbstractSubstance<Smiles, IUnitInfo>, IUnitInfo>(t,
                    v.ProportionRealMinQualifier, v.ProportionRealMin, v.ProportionRealMaxQualifier,
                    v.ProportionRealMax, v.ProportionTypicalQualifier, v.ProportionTypical, v.UnitTypical,
                    v.UnitReal));
            }
            foreach (var v in substance2.Composition.Impurities)
            {
                var t = ToRegisteredSubstance(((InventorySubstance2) v.Component), mode);
                r.Composition.AddImpurity(new CompositionRecord<AbstractSubstance<Smiles, IUnitInfo>, IUnitInfo>(t,
                    v.ProportionRealMinQualifier, v.ProportionRealMin, v.ProportionRealMaxQualifier,
                    v.ProportionRealMax, v.ProportionTypicalQualifier, v.ProportionTypical, v.UnitTypical,
                    v.UnitReal));
            }
            return r;
        }
    }
}
