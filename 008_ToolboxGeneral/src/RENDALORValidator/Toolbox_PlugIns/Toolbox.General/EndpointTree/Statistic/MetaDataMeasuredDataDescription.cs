/*
 * Mutable holder for one measured value: an optional central value and an optional minimum and
 * maximum, each with its own qualifier, plus unit and unit family strings.
 */
using System;
using Toolbox.General.Data;

namespace Toolbox.General.EndpointTree.Statistic
{
    [Serializable]
    public class MetaDataMeasuredDataDescription
    {
        public double? Value { get; set; }
        public double? MinValue { get; set; }
        public double? MaxValue { get; set; }
        public DataQualifier Qualifier { get; set; }
        public DataQualifier MinQualifier { get; set; }
        public DataQualifier MaxQualifier { get; set; }
        public string UnitFamily { get; set; }
        public string Unit { get; set; }
    }
}
