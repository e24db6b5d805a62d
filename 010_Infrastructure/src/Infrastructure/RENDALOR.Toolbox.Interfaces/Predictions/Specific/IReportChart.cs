/*
 * Report item that enumerates its chart context objects and exposes chart columns and category
 * labels.
 */
using System.Collections.Generic;
using Toolbox.General.Charts;

namespace RENDALOR.Toolbox.Interfaces.Predictions.Specific
{
    public interface IReportChart : IReportExplainItem, IEnumerable<IChartContextObject>
    {
        IEnumerable<IChartColumn> EnumerateColumns { get; }
        IList<string> Categories { get; }
    }

}
