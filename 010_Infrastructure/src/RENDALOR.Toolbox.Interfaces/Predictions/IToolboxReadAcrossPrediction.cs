/*
 * Read-across prediction that combines the neighbour and analogue prediction contracts and adds a
 * data aggregation type.
 */
using Toolbox.General.Data;

namespace RENDALOR.Toolbox.Interfaces.Predictions
{
    public interface IToolboxReadAcrossPrediction : IToolboxNeighboursPrediction, IToolboxAnaloguesPrediction
    {
        DataAggregationType AggregationType { get; }
    }
}
