namespace RENDALOR.Queries.Definitions.DataQuery.Reliability
{
    // Reliability statistics of the data a query finds (010 IDataReliability, 011 IDataStatistics name them in signatures).

    /// <summary>
    /// Data grouped by a key, with a count and the group's result.
    /// </summary>
    public class GroupedResult<TKey, TCount, TResult>
    {
    }

    /// <summary>
    /// Data of each substance grouped by a key, with a count and the group's result.
    /// </summary>
    public class GroupedSubstanceResult<TKey, TCount, TResult>
    {
    }
}
