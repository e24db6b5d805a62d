namespace RENDALOR.Queries.Definitions.DataQuery.Reliability.ResultTypes.ChemicalLabels
{
    /// <summary>
    /// The chemical a reliability result belongs to.
    /// </summary>
    public class ChemicalID
    {
    }
}
