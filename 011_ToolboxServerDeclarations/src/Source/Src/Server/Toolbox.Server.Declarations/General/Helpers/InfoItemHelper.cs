/*
 * Decides which chemicals an information item works on and reports, and whether the item applies
 * to a list. The working chemicals come from the prediction when one is given, else from the list.
 * Reporting takes a prefix of them, and relevance is tested on that prefix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Toolbox.CS.Declarations.Reporting.InfoItems;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.Toolbox.Interfaces.Predictions;
using RENDALOR.Toolbox.Server.Declarations.Interfaces;
using RENDALOR.Toolbox.Server.Declarations.Tools;
using Toolbox.General.Reporting;

namespace RENDALOR.Toolbox.Server.Declarations.Helpers
{
    public static class InfoItemHelper
    {
        public static IReadOnlyList<IStructure> GetWorkingChemicals(this IInformationItem infoItem, IEnumerable<IStructure> chemList, IToolboxPrediction prediction)
        {
            var workChemicals = new List<IStructure>();

            // get working chemicals
            if (prediction == null)
                workChemicals.AddRange(chemList);
            else {
                workChemicals.AddRange(prediction.PredictionChemicals);
                // When absent, the target chemical is inserted at index 0; if already among the
                // prediction chemicals it keeps its position.
                if (!workChemicals.Contains(prediction.TargetChemical))
                    workChemicals.Insert(0, prediction.TargetChemical);
            }
            return workChemicals;
        }

        public static IReadOnlyList<IStructure> GetChemicalsToReport(this ChemicalsAbstractInfoItem infoItem, IReadOnlyList<IStructure> chemicals)
        {
            var reportChems = new List<IStructure>();
            // A negative ChemicalsToReport means all; otherwise the first N are taken, capped by
            // the count: 3 with 2 chemicals yields both, 0 yields none.
            if (infoItem.ChemicalsToReport < 0) reportChems.AddRange(chemicals);
            else
                for (var i = 0; i < System.Math.Min(infoItem.ChemicalsToReport, chemicals.Count); i++)
                    reportChems.Add(chemicals[i]);
            return reportChems;
        }

        public static bool IsRelevantToList(this IInformationItem infoItem, IServerStructureList ownerList, IToolboxPrediction prediction)
        {
            var workChemicals = infoItem.GetWorkingChemicals(ownerList, prediction);
            return infoItem.IsRelevantToList(ownerList, workChemicals, prediction);
        }

        public static bool IsRelevantToList(this IInformationItem infoItem, IStructureList ownerList, IReadOnlyList<IStructure> workChemicals, IToolboxPrediction prediction)
        {
            // Only CategoryPurityInfoItem is filtered: it is relevant when any chemical it reports
            // has components per MixtureTools.HasComponents, so an empty report list makes it
            // irrelevant. Every other item type is relevant.
            var categAlignInfoItem = infoItem as CategoryPurityInfoItem;

            if (categAlignInfoItem != null)
            {
                var reportChems = categAlignInfoItem.GetChemicalsToReport(workChemicals);
                return reportChems.Any(MixtureTools.HasComponents);
            }
            return true;
        }
    }
}
