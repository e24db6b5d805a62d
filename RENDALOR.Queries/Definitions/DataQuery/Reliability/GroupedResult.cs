namespace RENDALOR.Queries.Definitions.DataQuery.Reliability
{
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
