/*
 * Maps a DataPoint to a query DataPointResult: metadata become text entries, descriptors become
 * parameter entries, and the point's own value becomes Data. Each numeric value keeps its mean,
 * minimum and maximum. Each of these is paired with its own qualifier, converted to the query
 * qualifier type.
 */
using System.Linq;
using Toolbox.General.Data;
using Toolbox.General.Metadata;
using RENDALOR.Toolbox.Interfaces.Data;
using RENDALOR.Queries.Definitions.DataQuery;

namespace RENDALOR.Toolbox.Server.Declarations.Data.DataQueryHelpers
{
    public static class ToolboxDataToDataPointResult
    {
        public static DataPointResult ToDataPointResult(this DataPoint data)
        {
            // The endpoint path is copied into a new list, so the result does not share the
            // point's sequence.
            var dp = new DataPointResult(data.ID.Value)
            {
                EndpointPath = data.EndpointPath.ToList(),
            };

            dp.TextMetadata = data.MetaData.Select(x => new TextData(x.Name) { Value = x.Value }).ToList();
            dp.Descriptors = data.DataDescriptors.Select(x => new ParameterData(x.Name) { Value = new ExperimentalValue { MeanValue = new ValueDefinition(x.Qualifier.ToQueryResultQualifier(), x.Value), MinValue = new ValueDefinition(x.MinQualifier.ToQueryResultQualifier(), x.MinValue), MaxValue = new ValueDefinition(x.MaxQualifier.ToQueryResultQualifier(), x.MaxValue), }, }).ToList();
            dp.Data = new ExperimentalValue { MeanValue = new ValueDefinition(data.Qualifier.ToQueryResultQualifier(), data.Value), MinValue = new ValueDefinition(data.MinQualifier.ToQueryResultQualifier(), data.MinValue), MaxValue = new ValueDefinition(data.MaxQualifier.ToQueryResultQualifier(), data.MaxValue), };

            return dp;
        }
    }
}
