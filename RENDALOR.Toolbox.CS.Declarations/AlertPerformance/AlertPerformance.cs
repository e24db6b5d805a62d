using System.Runtime.Serialization;

namespace RENDALOR.Toolbox.CS.Declarations.AlertPerformance
{
    /// <summary>
    /// A grouping (profiler category) the performance of an alert is asked for.
    /// </summary>
    [DataContract]
    public class GroupingOptionsItem
    {
    }

    /// <summary>
    /// The performance of an alert over the chemicals of its categories.
    /// </summary>
    [DataContract]
    public class AlertPerformanceResult
    {
    }
}
