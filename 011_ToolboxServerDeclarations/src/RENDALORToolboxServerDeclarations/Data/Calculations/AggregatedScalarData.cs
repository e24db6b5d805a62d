using System.Collections.Generic;
using Toolbox.General.Data;

namespace RENDALOR.Toolbox.Server.Declarations.Data.Calculations
{
    /// <summary>
    /// Data aggregation
    /// </summary>
    public class AggregatedScalarData : ScalarData
    {
        /// <summary>
        /// Type of the aggregation performed
        /// </summary>
        public readonly DataAggregationType AggregationType;

        /// <summary>
        /// Collection of data aggregated into this data
        /// </summary>
        public readonly IEnumerable<IScalarData> OriginData;

        /// <summary>
        /// Value, qualifier and unit come from aggregatedData through the base. OriginData is kept
        /// as the given reference, so a lazy sequence is enumerated on each read.
        /// </summary>
        public AggregatedScalarData(IScalarData aggregatedData, IEnumerable<IScalarData> originData,
            DataAggregationType aggregationType) : base(aggregatedData)
        {
            OriginData = originData;
            AggregationType = aggregationType;
        }
    }
}
