using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RENDALOR.Toolbox.CS.Declarations.AlertPerformance
{
    /// <summary>
    /// A grouping (profiler category) the performance of an alert is asked for.
    /// </summary>
    [DataContract]
    public class GroupingOptionsItem
    {
        [DataMember]
        public string Caption { get; set; }
    }

    /// <summary>
    /// The performance of an alert: for each category, the chemicals in it and how many of them have a positive result.
    /// </summary>
    [DataContract]
    public class AlertPerformanceResult
    {
        [DataMember]
        public List<GroupingOptionsItem> Groupings { get; set; } = new List<GroupingOptionsItem>();
    }
}
