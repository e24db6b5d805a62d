/*
 * A named, titled producer that turns one information item into report entries, using the owner
 * structure list, the working chemicals, a prediction and the running task.
 */
using System.Collections.Generic;
using RENDALOR.Toolbox.Interfaces.Chemicals;
using RENDALOR.Toolbox.Interfaces.Control;
using RENDALOR.Toolbox.Interfaces.Predictions;
using RENDALOR.Toolbox.Interfaces.Predictions.Specific;
using Toolbox.General.Reporting;

namespace RENDALOR.Toolbox.Interfaces.Reporting
{
    public interface IReportProcessor
    {
        string Name { get; }
        string Title { get; }
        
        /// <summary>
        /// The return type is a plain IEnumerable of report items, so the result can mix text,
        /// image, table and chart items.
        /// </summary>
        IEnumerable<IReportExplainItem> GetReportItems(IInformationItem infoItem, IStructureList ownerList, 
                                                       IReadOnlyList<IStructure> workChemicals,
                                                       IToolboxPrediction prediction, IToolboxTask task);
    }
}
