/*
 * Analogue-based prediction that also carries its model equation as text.
 */
namespace RENDALOR.Toolbox.Interfaces.Predictions
{
    public interface IToolboxRegressionPrediction : IToolboxAnaloguesPrediction
    {
        string ModelEquation { get; }
    }
}
