/*
 * Exposes the extra report items and information items of a prediction as read-only lists.
 */
using System.Collections.Generic;
using Toolbox.General.Reporting;

namespace RENDALOR.Toolbox.Interfaces.Predictions.Specific
{
    public interface IToolboxSpecificPrediction
    {
        IReadOnlyList<IReportExplainItem> ReportExplainItems { get; }
        IReadOnlyList<IInformationItem> InfoItems { get; }
    }
}
