namespace RENDALOR.Queries.Definitions.DataQuery
{
    // The maker's data-point query library. Only the names that the built callers use are here (010's data provider and
    // domain builder pass these through their signatures); the members come with the callers that read them.

    /// <summary>
    /// A query for experimental data points.
    /// </summary>
    public class DataPointQuery
    {
    }

    /// <summary>
    /// A data point found by a <see cref="DataPointQuery"/>.
    /// </summary>
    public class DataPointResult
    {
    }

    /// <summary>
    /// The identity of a stored data point.
    /// </summary>
    public class DataPointID
    {
    }
}
