/*
 * Converts registered substances into SubstanceInfo objects and flattens structure sets into their
 * parts. GetSubstanceInfo opens a names repository for the task's stereo mode. ToSubstanceInfo
 * then copies identity, type and synonyms. CopyComposition converts each composition group record
 * by record into string-based records and feeds them to the target's add method. GetAllComponents
 * walks nested structure sets recursively.
 */
using System;
using System.Collections.Generic;
using Toolbox.General;
using Toolbox.General.Chemical;
using Toolbox.General.Substance;
using Toolbox.General.Substance.Connectivity;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.Toolbox.Server.Declarations.Repositories;
using RENDALOR.Toolbox.Server.Declarations.DomainObjects;
using IRegisteredSubstance  = RENDALOR.Toolbox.Server.Declarations.Substance.Quantitative.RegisteredSubstance;
using Smiles = RENDALOR.Toolbox.Server.Declarations.Substance.Smiles;

namespace RENDALOR.Toolbox.Server.Declarations.Helpers
{
    public static class SubstanceHelper
    {
        public static InputSubstanceType ToInputSubstancetype(SubstanceType type)
        {
            switch (type)
            {
                case SubstanceType.MonoConstituent:
                    return InputSubstanceType.MonoConstituent;
                case SubstanceType.Mixture:
                    return InputSubstanceType.Mixture;
                case SubstanceType.Other:
                    return InputSubstanceType.Other;
                case SubstanceType.Polymer:
                    return InputSubstanceType.Polymer;
                case SubstanceType.UVCBSubstance:
                    return InputSubstanceType.UVCBSubstance;
                // Any type without a case maps to Unknown.
                default:
                    return InputSubstanceType.Unknown;
            }        
        }

        
        private static void CopyComposition(IChemicalNamesRepository nameRepo,IEnumerable<CompositionRecord<AbstractSubstance<Smiles, RENDALOR.UoM.Interfaces.IUnitInfo>, RENDALOR.UoM.Interfaces.IUnitInfo>> source, Action<CompositionRecord<AbstractSubstance<string, string>, string>> acceptDelegate)
        {
            foreach (var compositionRecord in source)
            {
                // Missing units become empty strings, since the output records hold units as plain
                // text.
                var compositionRecordUnitTypical = compositionRecord.UnitTypical != null ? compositionRecord.UnitTypical.Unit : string.Empty;
                var compositionRecordUnitReal = compositionRecord.UnitReal != null ? compositionRecord.UnitReal.Unit : string.Empty;
                var substance = new InputSubstance(compositionRecord.Component.Cas.Value, string.Empty, compositionRecord.Component.Smiles.Value) { SubstanceType = ToInputSubstancetype(compositionRecord.Component.SubstanceTypeTB) };
                // Only components of the IRegisteredSubstance type get synonyms; the others keep
                // just CAS, SMILES and type.
                if (compositionRecord.Component is IRegisteredSubstance rsub)
                {
                    foreach (var name in nameRepo.GetNames(rsub))
                    {
                        substance.Names.AddSynonim(name);
                    }
                }
                CompositionRecord<AbstractSubstance<string, string>, string> reccord = new CompositionRecord<AbstractSubstance<string, string>, string>(substance, compositionRecord.MinQualifier, compositionRecord.Min, compositionRecord.MaxQualifier, compositionRecord.Max, compositionRecord.TypicalQualifier, compositionRecord.TypicalValue,compositionRecordUnitTypical, compositionRecordUnitReal);

                // The delegate decides which group of the target composition receives the record.
                acceptDelegate(reccord);
            }
        }

        private static SubstanceInfo ToSubstanceInfo(this IRegisteredSubstance sub, IChemicalNamesRepository nameRepo)
        {
            var result = new SubstanceInfo(sub.UniqueId,  sub.Cas.Value, string.Empty, sub.Smiles.Value) { SubstanceType = ToInputSubstancetype(sub.SubstanceType) };

            foreach (var name in nameRepo.GetNames(sub))
            {
                result.Names.AddSynonim(name);
            }

            // Without a composition, the result leaves its Composition unset.
            if (sub.Composition == null) return result;
            result.Composition = new global::Toolbox.General.Substance.Connectivity.Composition<AbstractSubstance<string, string>, string>();
            // Additives, constituents and impurities each go to their own group through the
            // matching Add method.
            CopyComposition(nameRepo, sub.Composition.Additives, result.Composition.AddAdditive);
            CopyComposition(nameRepo, sub.Composition.Constituents, result.Composition.AddConstituent);
            CopyComposition(nameRepo, sub.Composition.Impurities, result.Composition.AddImpurity);

            return result;
        }


        public static SubstanceInfo GetSubstanceInfo(this IStructure chemical, IDomainTask task)
        {

            // Any structure that is not of the IRegisteredSubstance type throws.
            if (!(chemical is IRegisteredSubstance rsub)) throw new ArgumentException("IStructure which is not RegisteredSubstance!?");

            // The repository comes from the task container set to the task's stereo mode. It is
            // disposed when the using block ends, after conversion has finished with it.
            using (var nameRepo = task.Container.With(StereoModes.ToStereoMode( task.StereoMode) ).GetInstance<IChemicalNamesRepository>())
            {
                var result = ToSubstanceInfo(rsub, nameRepo);
                return result;
            }
        }


        public static IReadOnlyList<IStructure> GetAllComponents(this IStructure target)
        {
            var result = new List<IStructure>();
            CollectComponents(target, result);
            return result;
        }

        /// <summary>
        /// Works depth-first: a set contributes its members' leaves in order, an empty set adds
        /// nothing, and a non-set structure adds itself, so a plain structure yields a one-item
        /// list.
        /// </summary>
        private static void CollectComponents(IStructure target, ICollection<IStructure> components)
        {
            if (target is IStructureSet set)
            {
                foreach (var structureComponent in set) CollectComponents(structureComponent, components);
            }
            else components.Add(target);
        }
    }
}
