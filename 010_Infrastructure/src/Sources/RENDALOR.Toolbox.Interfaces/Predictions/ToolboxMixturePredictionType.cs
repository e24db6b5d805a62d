/*
 * Kinds of mixture prediction: decomposition, a metabolic set or a tautomeric set.
 */
namespace RENDALOR.Toolbox.Interfaces.Predictions
{
    public enum ToolboxMixturePredictionType
    {
        Decomposition,
        MetabolicSet,
        TautomericSet
    }
}
