/*
 * Extension helpers for structure lists: two membership tests, one by registered substance Id and
 * one by RSmiles, plus a one-time analysis that walks a StructureList tree depth-first and fills
 * each list's HelpBits from every IChemListHelper the task's container supplies. HelpersChecked on
 * each list records that the analysis is done, so later calls skip lists already handled.
 */
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.Toolbox.Server.Declarations.ChemList;
using RENDALOR.Toolbox.Server.Declarations.DomainObjects;
using RENDALOR.Toolbox.Server.Declarations.Interfaces;
using RENDALOR.Toolbox.Server.Declarations.Substance.Quantitative;
using Toolbox.General.Substance;

namespace RENDALOR.Toolbox.Server.Declarations.Helpers
{
    public static class ChemListHelper
    {
        public static bool ContainsSameChemical(this IEnumerable<IStructure> list, IStructure chemical)
        {
            // Both the argument and every list item must be RegisteredSubstance, or the casts
            // throw InvalidCastException.
            var regSubst = (RegisteredSubstance)chemical;
            return list.Any(c => ((RegisteredSubstance)c).Id.Equals(regSubst.Id));
        }

        public static bool ContainsSameSmiles(this IEnumerable<IStructure> list, IStructure chemical)
        {
            var smiles = chemical.RSmiles;
            return list.Any(c => c.RSmiles.Equals(smiles));
        }


        public static void AnalyzeChemicalList(StructureList list, IDomainTask task)
        {
            // Children are handled before the early return, so a parent already checked still lets
            // unchecked children be analyzed.
            foreach (var listCC in list.ChildLists)
                AnalyzeChemicalList(listCC, task);

            if (list.HelpersChecked) return;

            list.HelpBits.Clear();
            // In batch mode the list is marked checked with HelpBits left empty, so no helper runs
            // for it on later calls either.
            if (task.BatchMode)
            {
                list.HelpersChecked = true;
                return;
            }
            using (var ct = task.CreateSubTask("Analyze chemical list", -1, false))
            {
                var helpers = task.DomainObjectSource.Container.GetAllInstances<IChemListHelper>();
                foreach (var helper in helpers)
                {
                    var tmpBits = helper.AnalyzeList(list, ct);
                    list.HelpBits.AddRange(tmpBits);
                }
            }

            list.HelpersChecked = true;
        }

    }
}
