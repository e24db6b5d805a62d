/*
 * Computes an AlertPerformanceResult from named databases, either for a grouping combined with
 * metabolism or for a category definition. Both methods take the same inputs: descriptions, a hang
 * path, a unit, an aggregation type, a delegate that turns a structure list into a
 * ChemicalListRef, a source of all chemicals in use, and the domain task.
 */
using System;
using System.Collections.Generic;
using RENDALOR.Toolbox.CS.Declarations.AlertPerformance;
using RENDALOR.Toolbox.CS.Declarations.ListCreateOptions;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.Toolbox.Server.Declarations.ChemList;
using RENDALOR.Toolbox.Server.Declarations.DomainObjects;
using Toolbox.General.Data;
using Toolbox.General.Metadata;

namespace RENDALOR.Toolbox.Server.Declarations.Interfaces
{
    public interface IAlertPerformanceCalculator
    {
        AlertPerformanceResult GetPerformanceForGroupingWithMetabolism(IList<string> databases, List<Description> descriptions, string hangPath, string unit, DataAggregationType dataAggregation, Func<List<IStructure>, ChemicalListRef> toTransportable, object metabolismOptions, Func<IEnumerable<IStructure>> allChemicalsInUse, IDomainTask myTask, Document doc);
        /// <summary>
        /// Takes the grouping as a GroupingOptionsItem, plus a callback that resolves such options
        /// to structures.
        /// </summary>
        AlertPerformanceResult GetPerformanceForCategoryDefinition(GroupingOptionsItem primaryGroupingOptions, IList<string> databases, Func<GroupingOptionsItem, List<IStructure>> groupingHelper, List<Description> descriptions, string hangPath, string unit, DataAggregationType dataAggregation, Func<List<IStructure>, ChemicalListRef> toTransportable, Func<IEnumerable<IStructure>> allChemicalsInUse, IDomainTask myTask);
    }
}
