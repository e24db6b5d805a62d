using System.Collections.Generic;

namespace RENDALOR.Queries.Definitions.DataQuery
{
    /// <summary>
    /// A query for experimental data points: the endpoint tree it searches (paths, endpoints, databases), the textual
    /// and numerical metadata the data must have and the value of the data point itself.
    /// </summary>
    public class DataPointQuery
    {
        public List<PathTreeNode> DataPath { get; set; } = new List<PathTreeNode>();

        public List<TextQuery> TextMetadata { get; } = new List<TextQuery>();

        public List<ParameterQuery> Descriptors { get; } = new List<ParameterQuery>();

        public ExperimentalDataQuery Data { get; set; } = new ExperimentalDataQuery();
    }

    /// <summary>
    /// A data point found by a <see cref="DataPointQuery"/>.
    /// </summary>
    public class DataPointResult
    {
        public DataPointResult(int id)
        {
            Id = id;
        }

        public int Id { get; }

        public List<string> EndpointPath { get; set; } = new List<string>();

        public List<TextData> TextMetadata { get; set; } = new List<TextData>();

        public List<ParameterData> Descriptors { get; set; } = new List<ParameterData>();

        public ExperimentalValue Data { get; set; }
    }

    /// <summary>
    /// The identity of a stored data point.
    /// </summary>
    public class DataPointID
    {
    }
}
